// Stand-ins for the outside assets that the scripts use and no registry serves: Initiate (fade and load),
// Realistic Car Controller, Simple Waypoint System's spline mover, EZ Camera Shake and DOTween.
// Nothing is drawn or driven; each keeps only the members that the scripts call.
using UnityEngine;
using UnityEngine.SceneManagement;

// Initiate's fade-and-load: no fade is drawn; the scene is loaded.
public static class Initiate
{
    public static void Fade(string scene, Color col, float multiplier) => SceneManager.LoadScene(scene);
}

// The car controller: it drives nothing; it holds the four stats that the game sets and whether the engine runs.
public class RCCCarControllerV2 : MonoBehaviour
{
    public float maxSpeed, maxEngineTorque, maxBrakeTorque, maxSteerAngle;
    public bool engineRunning = true;

    public void KillOrStartEngine() => engineRunning = !engineRunning;
}

namespace SWS
{
    // The spline mover: it follows no spline; it drives straight along z at speed until stopped.
    public class splineMove : MonoBehaviour
    {
        public float speed;
        bool stopped;

        void Update()
        {
            if (!stopped) transform.position += new Vector3(0, 0, speed * Time.deltaTime);
        }

        public void Stop() => stopped = true;
    }
}

namespace EZCameraShake
{
    // The camera shaker: no camera is drawn, so a shake is printed.
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        void Awake() => Instance = this;

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime) =>
            Debug.Log("Camera shake: magnitude " + magnitude + ", roughness " + roughness);
    }
}

namespace DG.Tweening
{
    // Nothing of DOTween is called: this type lets UserData's using line compile.
    public class DOTween { }
}
