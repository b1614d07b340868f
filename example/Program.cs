// The example, the start: it does the engine's part. It lays out each scene's objects in code (the scenes
// are not written; materials and clips are blank), starts in Splash, then reads one command a line, feeds
// it to the game as the player would, steps the frames and prints the scene, the cash and what popped up.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Boot();
        Console.Write(Status());
        for (string line; !quit && (line = Console.ReadLine()) != null;)
            if (line.Trim() != "") Console.Write(Run(line));
    }

    // Starts the game afresh in Splash, on the save as it stands.
    public static void Boot()
    {
        Engine.Reset();
        Engine.Scenes["Splash"] = Splash;
        Engine.Scenes["Menu"] = () => { Menus(); Add<MainMenuUIManager>("MainMenu"); Add<Store>("Store"); };
        Engine.Scenes["SelectLevel"] = SelectLevel;
        Engine.Scenes["Modify"] = Modify;
        Engine.Scenes["Loading"] = () => Add<LoadingManager>("Loading");
        Engine.Scenes["Game"] = Game;
        Engine.Scenes["LevelComplete"] = () => { Menus(); Add<LevelCompleteManager>("LevelComplete"); };
        Engine.Scenes["LevelFailed"] = () => { Menus(); Add<LevelFailedManager>("LevelFailed"); };
        SceneManager.LoadScene("Splash");
        Engine.Step();
    }

    // Runs one command, then two frames (one that reads the input, one that loads the scene it asks for),
    // and returns what was printed meanwhile and where the game stands.
    public static string Run(string command)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); break;
                case "gui": Engine.ClickGui(words[1]); break;
                case "wait":
                    for (int frame = 0; frame < float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime; frame++) Engine.Step();
                    break;
                case "crash": GameObject.Find("Car").SendMessage("OnCollisionEnter", new Collision(GameObject.Find("TukTuk"))); break;
                case "trigger": GameObject.Find("TrafficTrigger").SendMessage("OnTriggerEnter", GameObject.Find("TukTuk").GetComponent<Collider>()); break;
                // The TukTuk reaches the end of the level, as the Game scene's finish does.
                case "finish": SceneManager.LoadScene("LevelComplete"); break;
                case "prefs": Console.Write(File.ReadAllText(PlayerPrefs.path)); break;
                default: Press(words); break;
            }
            Engine.Step();
            Engine.Step();
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed + Status();
    }

    // "Type.Method [int]": calls that public method on the live component, as a button's OnClick does.
    static void Press(string[] words)
    {
        int dot = words[0].LastIndexOf('.');
        Type type = typeof(UserData).Assembly.GetType(words[0].Substring(0, dot), true);
        object target = UnityEngine.Object.FindObjectOfType(type) ?? throw new Exception(type.Name + " is not in this scene");
        object[] arguments = words.Skip(1).Select(word => (object)int.Parse(word)).ToArray();
        type.GetMethod(words[0].Substring(dot + 1)).Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    static string Status()
    {
        string status = "scene: " + SceneManager.GetActiveScene().name + ", cash: " + PlayerPrefs.GetInt("CurrentAmount") + " $";
        PopUpManager popUp = UnityEngine.Object.FindObjectOfType<PopUpManager>();
        if (GameObject.Find("PopUpPanel")) status += ", popup: " + popUp.popUpHeadingText.text + " - " + popUp.popUpMessageText.text;
        if (GameObject.Find("QuitPopUpPanel")) status += ", popup: quit the game? (PopUpManager.QuitYesButtonPressed)";
        return status + Environment.NewLine;
    }

    #region Scenes
    static void Splash()
    {
        Add<UserData>("UserData");
        GameObject music = new GameObject("MusicManager");
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "Music" };
        music.AddComponent<MusicManager>();
        Add<DemoScript>("DemoScript").scene = "Menu";
    }

    // What the menu scenes share: their sounds, the popup and the ads.
    static void Menus()
    {
        Sounds();
        PopUpManager popUp = Add<PopUpManager>("PopupCanvas");
        popUp.popUpHeadingText = Add<Text>("PopUpHeading");
        popUp.popUpMessageText = Add<Text>("PopUpMessage");
        foreach (string panel in new[] { "PopUpPanel", "QuitPopUpPanel" })
        {
            GameObject hidden = new GameObject(panel);
            hidden.SetActive(false);
            Set(popUp, panel, hidden);
        }
        AdsManager ads = Add<AdsManager>("AdsManager");
        Set(ads, "RateUsLink", "https://example.com/rate-us");
        Set(ads, "MoreAppsLink", "https://example.com/more-games");
        Set(ads, "PrivacyPolicyLink", "https://example.com/privacy-policy");
    }

    static void Sounds()
    {
        SoundManager sounds = Add<SoundManager>("SoundManager");
        sounds.gameObject.AddComponent<AudioSource>();
        foreach (string clip in new[] { "Button", "Modify", "Crash" })
            Set(sounds, clip + "Clip", new AudioClip { name = clip });
    }

    static void SelectLevel()
    {
        Menus();
        Set(Add<SelectLevelManager>("SelectLevel"), "LockIcon", Enumerable.Range(1, 15).Select(level => new GameObject("Lock" + level)).ToArray());
    }

    static void Modify()
    {
        Menus();
        ModifyTukTukManager garage = Add<ModifyTukTukManager>("Garage");
        Set(garage, "CashText", Add<Text>("Cash"));
        Set(garage, "Body", Colours());
        Set(garage, "TukTukBody", Add<Renderer>("TukTuk"));
        foreach (string bar in new[] { "MaxSpeedFillAmount", "MaxEngineFillAmount", "BreakTorqueFillAmount", "SteerAnglesFillAmount" })
            Set(garage, bar, Add<Image>(bar));
        // Its button calls AdsManager.ShowRewardedVideo.
        Set(garage, "VideoButton", new GameObject("VideoButton"));
    }

    static void Game()
    {
        Sounds();
        GameObject tukTuk = new GameObject("TukTuk") { tag = "TukTuk" };
        tukTuk.AddComponent<Renderer>();
        tukTuk.AddComponent<Collider>();
        tukTuk.AddComponent<RCCCarControllerV2>();
        Game_Manager game = Add<Game_Manager>("ScriptManager");
        game.TukTuk = tukTuk.transform;
        game.StartingPoint = Enumerable.Range(1, 15).Select(level => new GameObject("StartingPoint" + level).transform).ToArray();
        for (int level = 1; level <= 15; level++)
            game.StartingPoint[level - 1].position = new Vector3(30 * level - 240, 0, 20 * level);
        Set(game, "Body", Colours());
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 5, -10);
        camera.AddComponent<LookAtTargetController>();
        camera.AddComponent<EZCameraShake.CameraShaker>();
        GameObject car = new GameObject("Car") { tag = "ok" };
        car.AddComponent<splineMove>().speed = 5;
        Set(car.AddComponent<CollisionObjects>(), "wheels", new[] { Add<Renderer>("Wheel1").transform, Add<Renderer>("Wheel2").transform });
        Set(Add<CollisionObjects>("TrafficTrigger"), "wheels", new Transform[0]);
        Add<Rotator>("Marker");
    }

    static Material[] Colours() => Enumerable.Range(1, 4).Select(colour => new Material { name = "Colour" + colour }).ToArray();
    #endregion

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    // Fills a field as the scene file would, private ones too.
    static void Set(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
}
