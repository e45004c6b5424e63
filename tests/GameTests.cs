using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static void Open(string scene, string unlockLevel = "")
    {
        Host.Register();
        // Pause, level complete and game over leave timeScale at 0, and it is static, so each test
        // resets it to 1.
        Time.timeScale = 1;
        PlayerPrefs.SetString("unlockLevel", unlockLevel);
        Application.LoadLevel(scene);
        // The load happens at the end of the first frame, Start in the second.
        Host.Wait(2 / 60f);
    }

    static GameObject Find(string name) => GameObject.Find(name);
    // Those of names that are shown.
    static string Shown(params string[] names) => string.Join(" ", names.Where(n => Find(n) != null));
    /// <summary>
    /// Each name must be shown and carry an Image, or the lookup throws.
    /// </summary>
    static float[] Alphas(params string[] names) => names.Select(n => Find(n).GetComponent<Image>().color.a).ToArray();
    static int[] Health(params string[] enemies) => enemies.Select(n => Find(n).GetComponent<move>().Health).ToArray();

    [Fact]
    public void SplashLoadsTheMainMenuAfterThreeSeconds()
    {
        Open("Splash");
        // Open's two frames plus 174 more come to about 2.93 s, so the scene is still Splash; 12
        // more frames take it past 3 s.
        Host.Wait(2.9f);
        Assert.Equal("Splash", Engine.Loaded);
        Host.Wait(0.2f);
        Assert.Equal("MainMenu__ok", Engine.Loaded);
    }

    [Theory]
    [InlineData("Mission1", 1)]
    [InlineData("Mission2", 2)]
    [InlineData("Mission3", 3)]
    [InlineData("Mission4", 4)]
    public void PlayShowsTheListAndUnlocksUpToTheStoredMission(string stored, int unlocked)
    {
        Open("MainMenu__ok", stored);
        Host.Click("Play");
        Assert.Equal("MissionList", Shown("MainMenu", "MissionList"));
        for (int n = 2; n <= 4; n++)
        {
            // Missions up to the stored one have a transparent lock, a shown text and an enabled
            // button; later ones keep an opaque lock, a hidden text and a disabled button.
            Assert.Equal(n <= unlocked ? 0 : 1, Alphas("lock" + n)[0]);
            Assert.Equal(n <= unlocked, Shown("text" + n) != "");
            Assert.Equal(n <= unlocked, Find("Btn" + n).GetComponent<Button>().enabled);
        }
    }

    [Fact]
    public void MenuWindowsOpenAndCloseBackToTheMainMenu()
    {
        Open("MainMenu__ok");
        Host.Click("Settings");
        Assert.Equal("SettingWindow", Shown("MainMenu", "SettingWindow"));
        Host.Click("Close");
        Host.Click("Exit");
        Assert.Equal("ExitWindow", Shown("MainMenu", "SettingWindow", "ExitWindow"));
        Host.Click("No");
        Host.Click("Play");
        Host.Click("Back");
        Assert.Equal("MainMenu", Shown("MainMenu", "ExitWindow", "MissionList"));
    }

    [Fact]
    public void LevelPagesShowOneAtATime()
    {
        Open("MainMenu__ok");
        Host.Click("Play");
        Host.Click("NextPage");
        Assert.Equal("Page2", Shown("Page1", "Page2"));
        Host.Click("PrevPage");
        Assert.Equal("Page1", Shown("Page1", "Page2"));
    }

    [Fact]
    public void AMissionButtonStoresItAndLoadsItBehindTheLoadScreenAndHomeKeepsIt()
    {
        Open("MainMenu__ok", "Mission2");
        Host.Click("Play");
        // Set to 0 so that the next assertion checks that the click puts it back to 1.
        Time.timeScale = 0;
        Host.Click("Btn2");
        Assert.Equal((1f, "Mission2", "LoadScreen"), (Time.timeScale, PlayerPrefs.GetString("unlockLevel"), Shown("LoadScreen")));
        // 32 frames after the click the menu is still loaded and the fill reads 0.6; six frames
        // later the mission is loaded.
        Host.Wait(0.5f + 2 / 60f);
        Assert.Equal("MainMenu__ok", Engine.Loaded);
        Assert.Equal(0.6f, Find("Fill").GetComponent<Image>().fillAmount, 3);
        Host.Wait(0.1f);
        Assert.Equal("Mission2", Engine.Loaded);
        // Going home keeps the stored mission.
        Host.Click("Pause");
        // Of the three Home buttons only the pause panel's is shown, so Click reaches that one.
        Host.Click("Home");
        Host.Wait(1);
        Assert.Equal(("MainMenu__ok", "Mission2"), (Engine.Loaded, PlayerPrefs.GetString("unlockLevel")));
    }

    [Fact]
    public void SelectLoadsMissionOne()
    {
        Open("MainMenu__ok");
        Host.Click("Select");
        // One frame after the click is enough for Mission1 to be loaded.
        Host.Wait(1 / 60f);
        Assert.Equal("Mission1", Engine.Loaded);
    }

    [Fact]
    public void SoundSwapsTheIconsAndStopsTheMusicAndMusicSwapsTheIconsOnly()
    {
        Open("MainMenu__ok");
        var bgSound = Find("BgSound").GetComponent<AudioSource>();
        Host.Click("Settings");
        Host.Click("Sound");
        // Alphas come back in argument order: the On icon is transparent and the Off icon opaque.
        Assert.Equal(new[] { 0f, 1 }, Alphas("SoundOn", "SoundOff"));
        Assert.False(bgSound.isPlaying);
        Host.Click("Sound");
        Host.Click("Music");
        Assert.Equal(new[] { 1f, 0, 0, 1 }, Alphas("SoundOn", "SoundOff", "MusicOn", "MusicOff"));
        Assert.True(bgSound.isPlaying);
    }

    [Fact]
    public void PauseStopsTheGameAndResumeUndoesIt()
    {
        Open("Mission1");
        var controller = Find("Player").GetComponent<FPSInputControllerMobile>();
        Host.Click("Pause");
        Assert.Equal(("PausePanel", false, 0f), (Shown("PausePanel"), controller.enabled, Time.timeScale));
        Host.Click("Resume");
        Assert.Equal(("", true, 1f), (Shown("PausePanel"), controller.enabled, Time.timeScale));
    }

    [Fact]
    public void LevelCompleteAndGameOverShowTheirPanelsAfterTheirDelays()
    {
        Open("Mission1");
        GameUIManager.Instance.levelComplete();
        // After 114 frames the panel is still hidden; 12 frames later it is shown and time is
        // stopped.
        Host.Wait(1.9f);
        Assert.Equal("", Shown("LevelComplete"));
        Host.Wait(0.2f);
        Assert.Equal(("LevelComplete", 0f), (Shown("LevelComplete"), Time.timeScale));
        // loading shows the Loading panel and sets timeScale back to 1 at once, with no frame in
        // between.
        GameUIManager.Instance.loading();
        Assert.Equal(("Loading", 1f), (Shown("Loading"), Time.timeScale));
        Open("Mission2");
        GameUIManager.Instance.GameOver();
        // The game-over panel appears between 0.4 s and 0.6 s.
        Host.Wait(0.4f);
        Assert.Equal("", Shown("GameOver"));
        Host.Wait(0.2f);
        Assert.Equal(("GameOver", 0f), (Shown("GameOver"), Time.timeScale));
    }

    [Fact]
    public void MinimapCameraStandsOverThePlayerLookingDownAlongItsHeading()
    {
        Open("Mission1");
        // One frame lets the camera follow: it takes the player's x and z, keeps height 50,
        // pitches 90 degrees down and turns to the 45 degree heading.
        Host.Player(10, 20, 45);
        Host.Wait(1 / 60f);
        var camera = Find("MinimapCamera").transform;
        Assert.Equal("(10.00, 50.00, 20.00) (90.00, 45.00, 0.00)", camera.position + " " + camera.eulerAngles);
    }

    [Fact]
    public void TheFlyerFliesFiveUnitsASecondAndCirclesAboveThePlayer()
    {
        Open("Mission1");
        var flyer = Find("Flyer").transform;
        // 6000 frames after starting at z -100, the flyer is 19 to 24 units from the point 16
        // above the player at the origin, at a height of 16.5 to 19.
        Host.Wait(100);
        Assert.InRange(Vector3.Distance(flyer.position, new Vector3(0, 16, 0)), 19, 24);
        Assert.InRange(flyer.position.y, 16.5f, 19);
    }

    [Fact]
    public void EnemiesAdvanceAndEachShotTagPutsItsBlastAndHurtsEveryEnemyWithinTwelveUnits()
    {
        Open("Mission1");
        Host.Wait(1);
        var hit = Find("Enemy1").transform.position;
        // In one second Enemy1 has moved from z 60 to about 58.
        Assert.Equal(58, hit.z, 1);
        // Enemy2 is exactly 12 units from the hit point and Enemy3 is 12.1, so the first hit
        // leaves Enemy1 and Enemy2 at 50 and Enemy3 at 100.
        Find("Enemy2").transform.position = hit + new Vector3(12, 0, 0);
        Find("Enemy3").transform.position = hit + new Vector3(0, 0, 12.1f);
        string[] left = { "Enemy1", "Enemy2", "Enemy3", "Explosion(Clone)", "Explosion2D(Clone)", "Volumetric(Clone)" };
        Host.Hit("Enemy1", "abc");
        Host.Wait(1 / 60f);
        Assert.Equal(new[] { 50, 50, 100 }, Health("Enemy1", "Enemy2", "Enemy3"));
        Assert.Equal("Enemy1 Enemy2 Enemy3 Explosion(Clone)", Shown(left));
        // After EnemyToKill on Enemy2, both damaged enemies are gone and Explosion2D(Clone) is
        // shown.
        Host.Hit("Enemy2", "EnemyToKill");
        Host.Wait(1 / 60f);
        Assert.Equal("Enemy3 Explosion(Clone) Explosion2D(Clone)", Shown(left));
        Host.Hit("Enemy3", "bullet");
        // Any other tag only logs, and its shot stays.
        Host.Hit("Enemy3", "rock");
        Host.Wait(1 / 60f);
        Assert.Equal(new[] { 50 }, Health("Enemy3"));
        Assert.Equal("Enemy3 Explosion(Clone) Explosion2D(Clone) Volumetric(Clone)", Shown(left));
        // The three shots with handled tags are gone, so one Collider is left.
        Assert.Single(Object.FindObjectsOfType<Collider>());
    }

    [Fact]
    public void EachQuitButtonEndsTheGame()
    {
        int quits = 0;
        System.Action count = () => quits++;
        // quitting is a static event, so the counter is removed before the assertion to keep it
        // out of later tests.
        Application.quitting += count;
        Open("MainMenu__ok");
        // The main menu's Quit, the exit window's Yes and the game-over Quit each raise quitting
        // once.
        Host.Click("Quit");
        Host.Click("Exit");
        Host.Click("Yes");
        Open("Mission1");
        GameUIManager.Instance.GameOver();
        // 0.6 s lets the game-over panel and its Quit button show.
        Host.Wait(0.6f);
        Host.Click("Quit");
        Application.quitting -= count;
        Assert.Equal(3, quits);
    }
}
