// Stand-in for the Unity engine, which no registry serves: objects and components, one frame a call to
// Engine.Step (Start, Update, coroutines, OnGUI), scenes laid out by builders that the host registers,
// input that the host feeds, PlayerPrefs kept in one plain file, and prints in place of the console.
// It draws nothing and plays no sound. Only what the game's scripts and the host call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's side, the part the Unity player plays: the scenes, the frames and the input.
    public static class Engine
    {
        // An exact binary fraction of a second, so that a wait of whole seconds ends on a frame.
        public const float deltaTime = 1 / 64f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<string> clicked = new HashSet<string>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
        }

        public static void PressKey(KeyCode key) => pressed.Add(key);

        public static void ClickGui(string label) => clicked.Add(label);

        // Ends every object, kept or not, and every coroutine.
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray()) Destroy(o);
            routines.Clear();
            pendingScene = null;
        }

        // One frame: the scene asked for last frame loads, then Start, Update, the coroutines and OnGUI.
        public static void Step()
        {
            Time.time += deltaTime;
            if (pendingScene != null) Load();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
            foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (!r.owner || (Due(r) && !Resume(r))) routines.Remove(r);
            foreach (MonoBehaviour b in Behaviours()) Call(b, "OnGUI");
            pressed.Clear();
            clicked.Clear();
        }

        internal static IEnumerable<Component> Components() => objects.Where(o => o.activeSelf).SelectMany(o => o.components);

        static MonoBehaviour[] Behaviours() => Components().OfType<MonoBehaviour>().ToArray();

        static void Load()
        {
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject o in objects.ToArray())
                if (!o.kept) Destroy(o);
            SceneManager.active = new Scene { name = scene };
            Scenes[scene]();
            if (pendingOperation != null) pendingOperation.isDone = true;
            pendingOperation = null;
        }

        internal static void Destroy(GameObject o)
        {
            objects.Remove(o);
            o.destroyed = true;
            foreach (Component c in o.components)
            {
                Call(c, "OnDestroy");
                c.destroyed = true;
            }
        }

        // Calls a script's message, private or public, as Unity does; null where it has none.
        internal static object Call(Component c, string method, object argument = null)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (!c || m == null) return null;
            object[] arguments = m.GetParameters().Length == 0 ? null : new[] { argument };
            return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Resume(r)) routines.Add(r);
        }

        // Runs the coroutine to its next yield; false once it has ended.
        static bool Resume(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            if (r.body.Current is WaitForSeconds wait) r.until = Time.time + wait.seconds;
            return true;
        }

        static bool Due(Routine r) => r.body.Current switch
        {
            WaitForSeconds _ => Time.time >= r.until,
            AsyncOperation operation => operation.isDone,
            _ => true,
        };
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => Engine.Components().FirstOrDefault(type.IsInstanceOfType);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>
        /// Only a GameObject is accepted here and a component throws InvalidCastException, whereas
        /// Unity's DestroyImmediate removes just that component.
        /// </summary>
        public static void DestroyImmediate(Object obj) => Engine.Destroy((GameObject)obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject => this;

        /// <summary>
        /// Matches the whole name only, while Unity's Find also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake runs at once, even on an inactive object, while Unity waits until the object
            // is first activated.
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public void SendMessage(string methodName, object value)
        {
            // A method that no component has is skipped silently, while Unity's SendMessage logs
            // an error when nothing receives it.
            foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Renderer : Component
    {
        public Material material;
        public bool isVisible = true;
    }

    public class Material : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only the flag changes; no sound is played.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = true;
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
        public static Color black => new Color { a = 1 };
    }

    // Where a GUI control would be drawn; nothing is drawn.
    public struct Rect
    {
        /// <summary>
        /// The arguments are dropped, while Unity's Rect keeps its position and size.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) => Engine.clicked.Contains(text);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform { LinuxPlayer, OSXPlayer, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// This is settable here, so the host can pick a platform, while Unity's is read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; }
        public static event Action quitting;

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        public static void Quit()
        {
            // The program keeps running after this, unlike Unity's player, which closes; only the
            // quitting handlers run.
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }
    }

    // The save: "key=value", a line each, a float marked with an f; read on first use, written by Save.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values => values ??= !File.Exists(path) ? new Dictionary<string, object>() :
            File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => p[1].EndsWith("f")
                ? (object)float.Parse(p[1].TrimEnd('f'), CultureInfo.InvariantCulture) : int.Parse(p[1]));

        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0;
        /// <summary>
        /// A set changes only memory, and the file is written by Save or DeleteAll alone, while
        /// Unity also writes the prefs when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() => File.WriteAllLines(path, Values.Select(p =>
            p.Key + "=" + (p.Value is float f ? f.ToString(CultureInfo.InvariantCulture) + "f" : p.Value)));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() => active;

        // The scene loads at the start of the next frame, as in Unity.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return Engine.pendingOperation = new AsyncOperation();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        float fill;

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.EventSystems
{
    // Nothing of it is called: this type lets the scripts' using lines compile.
    public class EventSystem { }
}
