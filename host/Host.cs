// The host program: it plays the part of the Unity engine, which is not to be had here. It builds the
// scenes in code, wires the buttons as the scene files would, and runs the frames for the commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One frame in seconds of unscaled time; Wait turns seconds into frames with it, so 1 s is 60
    /// frames.
    /// </summary>
    const float FrameLength = 1 / 60f;

    public static void Main()
    {
        bool quit = false;
        // Any call to Application.Quit raises quitting and sets this flag; the loop then stops
        // before it reads another line.
        Application.quitting += () => quit = true;
        Register();
        // LoadLevel queues Splash with its progress already at 0.9, so the first Frame builds it
        // at its end, and Splash's Start runs in the frame after the first command.
        Application.LoadLevel("Splash");
        Engine.Frame(FrameLength);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Each command runs inside Engine.Run, so a bad number or a missing object is logged
            // as the exception's type and message and the loop goes on; a frame follows every
            // line, known or not.
            Engine.Run(() => Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
            Engine.Frame(FrameLength);
        }
    }

    static void Command(string[] words)
    {
        float F(int i) => float.Parse(words[i]);
        // The key is the first word with the word count appended, so "click Play" gives "click2"
        // and a wrong argument count falls to the usage line; an empty line gives FirstOrDefault's
        // null, which concatenates to "0".
        switch (words.FirstOrDefault() + words.Length)
        {
            case "click2": if (!Click(words[1])) Console.WriteLine("no button " + words[1] + " to click"); break;
            case "wait2": Wait(F(1)); break;
            case "hit3": Hit(words[1], words[2]); break;
            case "player4": Player(F(1), F(2), F(3)); break;
            // The host stands in for the game's win and lose checks, which are not in these sources.
            case "complete1": GameUIManager.Instance.levelComplete(); break;
            case "over1": GameUIManager.Instance.GameOver(); break;
            case "show1": Show(); break;
            default: Console.WriteLine("commands: click NAME, wait SECONDS, hit NAME TAG, player X Z HEADING, complete, over, show"); break;
        }
    }

    public static void Register()
    {
        // Engine.Frame clears every object and timer before it calls a builder, so each builder
        // makes its scene from nothing.
        Engine.Scenes["Splash"] = () => Make<splashScreen>("Splash");
        Engine.Scenes["MainMenu__ok"] = BuildMainMenu;
        // The foreach variable is fresh on each pass, so each lambda keeps its own n: Mission3
        // calls BuildMission(3).
        foreach (int n in new[] { 1, 2, 3, 4 }) Engine.Scenes["Mission" + n] = () => BuildMission(n);
    }

    /// <summary>
    /// Find gives the first object of that name that is active in the hierarchy. Among the three
    /// objects named Home in a mission, only the one on the shown panel is found. The result is
    /// true only when the object exists, has a Button, and that button is enabled and shown.
    /// </summary>
    public static bool Click(string name) => GameObject.Find(name)?.GetComponent<Button>()?.Click() == true;

    public static void Wait(float seconds)
    {
        // Runs round(seconds / FrameLength) frames, so 2.9 s gives 174 and 0.2 s gives 12; the
        // count ignores timeScale, so at timeScale 0 frames pass but no scaled time does.
        for (int i = 0; i < MathF.Round(seconds / FrameLength); i++) Engine.Frame(FrameLength);
    }

    // A new object tagged tag hits the enemy, as the physics engine would report it.
    public static void Hit(string enemy, string tag)
    {
        // Throws NullReferenceException when no shown object has that name or it has no move;
        // under Command that is only logged.
        var target = GameObject.Find(enemy).GetComponent<move>();
        var shot = new GameObject("Shot") { tag = tag };
        shot.transform.position = target.transform.position;
        // OnTriggerEnter is called at once, outside any frame, so its effects are in place before
        // the next Update; the shot object stays in the scene unless the handler destroys it.
        target.OnTriggerEnter(shot.AddComponent<Collider>());
    }

    // The touch controller's part.
    public static void Player(float x, float z, float heading)
    {
        var player = GameObject.Find("Player").transform;
        // Keeps the player's height and moves it only across the ground; heading is in degrees
        // about the vertical axis, and 0 faces +z.
        player.position = new Vector3(x, player.position.y, z);
        player.rotation = Quaternion.Euler(0, heading, 0);
    }

    static void Show()
    {
        Console.WriteLine($"scene {Engine.Loaded}, timeScale {Time.timeScale}, unlockLevel \"{PlayerPrefs.GetString("unlockLevel")}\"");
        // Every object gets one Transform when it is created, so this lists each object that is
        // active in the hierarchy, in creation order; hidden panels and their children are left
        // out.
        foreach (var g in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            // Position and rotation are left out when they print the same as the zero vector.
            string zero = new Vector3().ToString(), at = g.transform.position.ToString(), turn = g.transform.eulerAngles.ToString();
            // The cases are tried in order: Button and move come before the Behaviour case, so a
            // button prints enabled or disabled and an enemy prints its Health even when turned
            // off; any other disabled behaviour prints its type name and off.
            Console.WriteLine(g.name + (at == zero ? "" : " at " + at) + (turn == zero ? "" : " turned " + turn) + string.Concat(g.parts.Select(part => part switch
            {
                Image image => $" alpha {image.color.a} fill {image.fillAmount}",
                Button button => button.enabled ? " enabled" : " disabled",
                AudioSource sound => sound.isPlaying ? " playing" : " stopped",
                move enemy => " Health " + enemy.Health,
                Behaviour off when !off.enabled => $" {off.GetType().Name} off",
                _ => ""
            })));
        }
    }

    static GameObject Make(string name, GameObject parent = null, bool shown = true)
    {
        var g = new GameObject(name);
        // With a null parent the object is a root; a hidden parent hides all its children through
        // activeInHierarchy.
        g.transform.parent = parent?.transform;
        // An object made with shown false stays hidden, and GameObject.Find can't reach it, until
        // a script calls SetActive(true).
        g.SetActive(shown);
        return g;
    }

    static T Make<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static Button MakeButton(string name, GameObject parent, params Action[] handlers)
    {
        var button = Make<Button>(name, parent);
        // The handlers run in the order given, because the event calls its listeners in
        // subscription order.
        foreach (var handler in handlers) button.onClick += handler;
        return button;
    }

    // A button with a LoadLevels to level, whose load screen holds fill; before runs first.
    static Button MakeLoader(string name, GameObject parent, string level, Image fill, params Action[] before)
    {
        // The before handlers are subscribed ahead of loader.On_click, so they run first; in a
        // mission, Next calls ui.loading before the load.
        var button = MakeButton(name, parent, before);
        var loader = button.gameObject.AddComponent<LoadLevels>();
        loader.Level = level;
        loader.fill = fill;
        // The load screen is the fill image's parent: LoadScreen in the menu, and the Loading
        // panel in a mission.
        loader.loadScreen = fill.transform.parent.gameObject;
        button.onClick += loader.On_click;
        return button;
    }

    static void MakeToggle(string name, GameObject parent, Func<SoundOnOff, Action> handler)
    {
        var toggle = Make<SoundOnOff>(name, parent);
        toggle.on = Make<Image>(name + "On", toggle.gameObject);
        toggle.off = Make<Image>(name + "Off", toggle.gameObject);
        // The Off icon starts transparent and isOn starts true, matching the On icon being the one
        // shown.
        toggle.off.color = new Color(1, 1, 1, 0);
        toggle.isOn = true;
        // handler picks the SoundOnOff method, bound to this toggle, that the click calls:
        // toggle.sound for Sound and toggle.music for Music.
        toggle.gameObject.AddComponent<Button>().onClick += handler(toggle);
    }

    static void BuildMainMenu()
    {
        // The background music is playing from the moment the scene is built.
        Make<AudioSource>("BgSound").Play();
        var menu = Make<MainMenu2>("Menu");
        menu.mainMenu = Make("MainMenu");
        MakeButton("Play", menu.mainMenu, menu.PlayBtnClick);
        MakeButton("Settings", menu.mainMenu, menu.Setting);
        MakeButton("Exit", menu.mainMenu, menu.ExitWindow);
        MakeButton("MoreGames", menu.mainMenu, menu.MoreGames);
        MakeButton("Quit", menu.mainMenu, menu.gameObject.AddComponent<Quit>().On_click);
        MakeButton("Select", menu.mainMenu, menu.gameObject.AddComponent<SelectionScene>().NextScene);

        // The list starts hidden, so Page1 is shown only once MissionList is; Page2 starts hidden
        // as well.
        menu.levelMenu = Make("MissionList", null, false);
        var pages = menu.levelMenu.AddComponent<NextLevels>();
        pages.FirstLevelPage = Make("Page1", menu.levelMenu);
        pages.SecondLevelPage = Make("Page2", menu.levelMenu, false);
        // One hidden LoadScreen with its Fill serves all four mission buttons.
        var fill = Make<Image>("Fill", Make("LoadScreen", null, false));
        for (int n = 1; n <= 4; n++)
        {
            // Only Btn1 starts enabled; Btn2 to Btn4 start disabled, each with a lock image.
            MakeLoader("Btn" + n, pages.FirstLevelPage, "Mission" + n, fill).enabled = n == 1;
            if (n > 1) Make<Image>("lock" + n, pages.FirstLevelPage);
        }
        menu.text2Active = Make("text2", pages.FirstLevelPage, false);
        menu.text3Active = Make("text3", pages.FirstLevelPage, false);
        menu.text4Active = Make("text4", pages.FirstLevelPage, false);
        MakeButton("NextPage", pages.FirstLevelPage, pages.NextBtnClick);
        MakeButton("PrevPage", pages.SecondLevelPage, pages.HomeBtnClick);
        // Back runs LevelExitBtnClick and then HomeBtnClick, the handler PrevPage uses, so leaving
        // the list also resets its pages.
        MakeButton("Back", menu.levelMenu, menu.LevelExitBtnClick, pages.HomeBtnClick);

        menu.exitWindow = Make("ExitWindow", null, false);
        MakeButton("Yes", menu.exitWindow, menu.QuitGame);
        MakeButton("No", menu.exitWindow, menu.NoBtnClick);
        menu.settingWindow = Make("SettingWindow", null, false);
        MakeToggle("Sound", menu.settingWindow, toggle => toggle.sound);
        MakeToggle("Music", menu.settingWindow, toggle => toggle.music);
        // Close and the exit window's No both call NoBtnClick.
        MakeButton("Close", menu.settingWindow, menu.NoBtnClick);
    }

    static void BuildMission(int n)
    {
        Make<AudioSource>("BgSound").Play();
        // The player starts at the origin; the minimap camera and the flyer both take its
        // Transform.
        var player = Make<FPSInputControllerMobile>("Player").transform;
        var minimap = Make<Movecamera>("MinimapCamera");
        minimap.transform.position = new Vector3(0, 50, 0);
        minimap.Player = player;
        var flyer = Make<RadiusSpeedController>("Flyer");
        // The flyer starts 100 units behind the player along z.
        flyer.transform.position = new Vector3(0, 0, -100);
        flyer.target = player;

        // The three blast prototypes are hidden and shared by every enemy; Instantiate makes a
        // shown object named after its original, such as Explosion(Clone).
        GameObject explosion = Make("Explosion", null, false), explosion2D = Make("Explosion2D", null, false), volumetric = Make("Volumetric", null, false);
        float[] across = { 0, 8, -30 };
        for (int i = 0; i < across.Length; i++)
        {
            var enemy = Make<move>("Enemy" + (i + 1));
            // The enemies start 60 units ahead along z, at x 0, 8 and -30.
            enemy.transform.position = new Vector3(across[i], 0, 60);
            enemy.Explosion = explosion;
            enemy.Explosion2D = explosion2D;
            enemy.Volumetric = volumetric;
        }

        var ui = Make<GameUIManager>("GameUI");
        ui.ref_levelCompleteUi = Make("LevelComplete", null, false);
        ui.ref_gameOver = Make("GameOver", null, false);
        ui.ref_loading = Make("Loading", null, false);
        var fill = Make<Image>("Fill", ui.ref_loading);
        var pause = Make<PauseMenu>("PauseMenu");
        // The Pause button is a root object, so it can still be found while every panel is hidden.
        MakeButton("Pause", null, pause.PauseBtnClick);
        pause.pausePanel = Make("PausePanel", null, false);
        MakeButton("Resume", pause.pausePanel, pause.ResumeGame);
        // Three buttons named Home sit on the pause, level-complete and game-over panels; all
        // share the fill under Loading, and Click reaches the one whose panel is shown.
        MakeLoader("Home", pause.pausePanel, "MainMenu__ok", fill);
        MakeLoader("Next", ui.ref_levelCompleteUi, "Mission" + (n + 1), fill, ui.loading);
        MakeLoader("Home", ui.ref_levelCompleteUi, "MainMenu__ok", fill);
        MakeLoader("Restart", ui.ref_gameOver, "Mission" + n, fill);
        MakeLoader("Home", ui.ref_gameOver, "MainMenu__ok", fill);
        // QuitGame sits on the GameUI object, and the game-over Quit button calls it.
        MakeButton("Quit", ui.ref_gameOver, ui.gameObject.AddComponent<QuitGame>().On_click);
    }
}
