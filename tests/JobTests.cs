/*
 * Drives the game end to end through text commands: each test wipes the save, boots the engine
 * into Splash, runs commands with Program.Run and checks the printed text, the active scene, the
 * last sound clip and the saved PlayerPrefs. Play must come first in a test, because only it
 * resets the save and boots; Run then continues from wherever the engine stands. The engine,
 * PlayerPrefs, StandInStore.Paid and Application.platform are shared by all tests, so the tests
 * that change the last two restore them in a finally block.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, driven through the example's scenes and commands, with the rules it rests on.
public class JobTests
{
    /// <summary>
    /// Each prefix extends the one before: ToSelect ends on the level select, ToModify in the
    /// garage with level 1 chosen, and ToGame in the Game scene after the two-second loading wait
    /// that J12 checks.
    /// </summary>
    static readonly string[] ToSelect = { "gui Start", "MainMenuUIManager.PlayButtonPressed" };
    static readonly string[] ToModify = ToSelect.Append("SelectLevelManager.SelectLevelButtonPressed 1").ToArray();
    static readonly string[] ToGame = ToModify.Concat(new[] { "ModifyTukTukManager.NextButtonPressed", "wait 2" }).ToArray();

    // A clean save, the game started in Splash, then the commands; returns what they printed.
    static string Play(params string[] commands)
    {
        // The save is wiped before Boot so that Boot sees no save and seeds a fresh one, which is
        // the state J1 checks; without it, prefs left by an earlier test would carry over.
        PlayerPrefs.DeleteAll();
        Program.Boot();
        return Run(commands);
    }

    /// <summary>
    /// string.Concat enumerates the lazy Select in order, so the commands run one after another and
    /// their output is joined in that order.
    /// </summary>
    static string Run(params string[] commands) => string.Concat(commands.Select(Program.Run));

    static string Scene() => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Reads the clip last assigned to the SoundManager's AudioSource, so it reports the most
    /// recent sound even after playback has ended.
    /// </summary>
    static string Sound() => UnityEngine.Object.FindObjectOfType<SoundManager>().GetComponent<AudioSource>().clip.name;

    static bool MusicPlaying() => GameObject.Find("MusicManager").GetComponent<AudioSource>().isPlaying;

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so a wrong name fails here
    /// with a null reference rather than with an assertion.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static bool Facing(Transform eye, Transform target)
    {
        // b is the rotation that would point the eye's forward axis straight at the target.
        Quaternion a = eye.rotation, b = Quaternion.LookRotation(target.position - eye.position);
        // For unit quaternions the dot product is cos(θ/2), where θ is the angle between the two
        // rotations. The absolute value is needed because q and −q are the same rotation. 0.9999
        // allows θ up to about 2·acos(0.9999) ≈ 0.028 rad, roughly 1.6°.
        return Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f;
    }

    [Fact]
    public void J1_AFirstStartSeedsTheSave()
    {
        string save = Play("prefs");
        // Each expected line is matched together with its newline so that a prefix cannot pass.
        // For example, "CurrentAmount=200" must not match a line "CurrentAmount=2000". Floats are
        // printed with an f suffix.
        foreach (string line in new[] { "Level1Locked=0", "Level2Locked=1", "Level15Locked=1", "Level3Time=75", "Level15Time=80",
            "CurrentAmount=200", "MaxSpeed=50f", "MaxEngineTorque=1000f", "MaxBreakTorque=1000f", "MaxSteerAngles=40f", "SteeringAngleFillAmount=0.2f" })
            Assert.Contains(line + Environment.NewLine, save);
    }

    [Fact]
    public void J1_ALaterStartKeepsTheSaveAndASecondUserDataRemovesItself()
    {
        Play();
        PlayerPrefs.SetInt("CurrentAmount", 10);
        // Booting a second time without wiping the save must keep the changed amount. This shows
        // that seeding does not overwrite an existing save.
        Program.Boot();
        Assert.Equal(10, PlayerPrefs.GetInt("CurrentAmount"));
        GameObject second = new GameObject("UserData");
        second.AddComponent<UserData>();
        // Unity's bool conversion of a destroyed object is false. This passes only if the second
        // UserData component destroyed its own GameObject once an existing UserData was present.
        Assert.False(second);
        Assert.True(GameObject.Find("UserData"));
    }

    [Fact]
    public void J2_PlayFadesToTheLevelSelectWithTheButtonSound()
    {
        Play("gui Start");
        // The button method is called directly rather than through Run. That lets the sound be
        // checked before the scene changes, and the scene is checked only after the following wait
        // command has run.
        UnityEngine.Object.FindObjectOfType<MainMenuUIManager>().PlayButtonPressed();
        Assert.Equal("Button", Sound());
        Run("wait 0");
        Assert.Equal("SelectLevel", Scene());
    }

    [Fact]
    public void J3_TheMenuLinksOpen()
    {
        string output = Play("gui Start", "MainMenuUIManager.RateUsButtonPressed", "MainMenuUIManager.MoreGameButtonPressed", "MainMenuUIManager.PrivacyPolicyButtonPressed");
        Assert.Contains("OpenURL: https://example.com/rate-us", output);
        Assert.Contains("OpenURL: https://example.com/more-games", output);
        Assert.Contains("OpenURL: https://example.com/privacy-policy", output);
    }

    [Fact]
    public void J4_EscapeAsksToQuitAndYesQuits()
    {
        string output = Play("gui Start", "key Escape");
        Assert.Equal("Button", Sound());
        Assert.Contains("interstitial", output);
        Assert.Contains("popup: quit the game?", output);
        Assert.Contains("Application.Quit", Run("PopUpManager.QuitYesButtonPressed"));
    }

    [Fact]
    public void J5_LockIconsFollowTheSave()
    {
        Play("gui Start");
        // Level 3 is unlocked in the save before the level select loads, so the lock icons must
        // follow the save rather than a fixed layout. Lock1 is hidden by the seeded save, Lock2 is
        // still shown, and Lock3 is hidden by this change.
        PlayerPrefs.SetInt("Level3Locked", 0);
        Run("MainMenuUIManager.PlayButtonPressed");
        Assert.Null(GameObject.Find("Lock1"));
        Assert.NotNull(GameObject.Find("Lock2"));
        Assert.Null(GameObject.Find("Lock3"));
    }

    [Fact]
    public void J6_ALockedLevelPopsUpAndAnOpenOneGoesToTheGarage()
    {
        string locked = Play(ToSelect.Append("SelectLevelManager.SelectLevelButtonPressed 2").ToArray());
        Assert.Contains("popup: Level Locked", locked);
        // Play wiped the save, so this key exists only if the locked button wrongly recorded a
        // selection.
        Assert.False(PlayerPrefs.HasKey("LevelSelected"));
        Assert.Equal("SelectLevel", Scene());
        string open = Run("SelectLevelManager.SelectLevelButtonPressed 1");
        Assert.Contains("interstitial", open);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal("Modify", Scene());
    }

    [Fact]
    public void J7_EscapeLeavesTheLevelSelectForTheMenu()
    {
        Assert.Contains("interstitial", Play(ToSelect.Append("key Escape").ToArray()));
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void J8_TheGarageShowsTheSavedBarsAndPutsTheFirstColourBack()
    {
        Play(ToModify.Append("ModifyTukTukManager.ChangeRikshaColourButtonPressed 3").ToArray());
        PlayerPrefs.SetFloat("MaxEngineTorqueFillAmount", 0.4f);
        PlayerPrefs.SetFloat("MaxBreakTorqueFillAmount", 0.6f);
        PlayerPrefs.SetFloat("SteeringAngleFillAmount", 0.8f);
        Run("key Escape");
        Assert.Equal("SelectLevel", Scene());
        Run("SelectLevelManager.SelectLevelButtonPressed 1");
        // The garage was left after choosing colour 3, yet on returning it shows Colour1 and saves
        // BodyMaterial as 1.
        Assert.Equal("Colour1", Find<Renderer>("TukTuk").material.name);
        Assert.Equal(1, PlayerPrefs.GetInt("BodyMaterial"));
        // The saved keys and the bar objects have different names: MaxEngineTorqueFillAmount feeds
        // MaxEngineFillAmount, MaxBreakTorqueFillAmount feeds BreakTorqueFillAmount, and
        // SteeringAngleFillAmount feeds SteerAnglesFillAmount. MaxSpeedFillAmount keeps its seeded
        // 0.2.
        Assert.Equal(new[] { 0.2f, 0.4f, 0.6f, 0.8f }, new[] { "MaxSpeedFillAmount", "MaxEngineFillAmount", "BreakTorqueFillAmount", "SteerAnglesFillAmount" }
            .Select(bar => Find<Image>(bar).fillAmount));
        Run("ModifyTukTukManager.NextButtonPressed");
        Assert.Equal("Loading", Scene());
    }

    [Fact]
    public void J9_AColourButtonPaintsTheBodyAndSavesIt()
    {
        Play(ToModify.Append("ModifyTukTukManager.ChangeRikshaColourButtonPressed 3").ToArray());
        Assert.Equal("Colour3", Find<Renderer>("TukTuk").material.name);
        Assert.Equal(3, PlayerPrefs.GetInt("BodyMaterial"));
        Assert.Equal("Modify", Sound());
    }

    [Theory]
    [InlineData("MaxSteerAngleModificationButtonPressed", "MaxSteerAngles", 10f, 90f, "SteeringAngleFillAmount")]
    [InlineData("MaxSpeedUpgradeButtonPressed", "MaxSpeed", 10f, 100f, "MaxSpeedFillAmount")]
    [InlineData("MaxBrakeTorqueUpgradeButtonPressed", "MaxBreakTorque", 500f, 3000f, "MaxBreakTorqueFillAmount")]
    [InlineData("MaxEngineTorqueUpgradeButtonPressed", "MaxEngineTorque", 500f, 3000f, "MaxEngineTorqueFillAmount")]
    public void J10_AnUpgradeCostsFiftyUntilItsCap(string upgrade, string stat, float step, float cap, string bar)
    {
        Play(ToModify);
        float before = PlayerPrefs.GetFloat(stat);
        // One upgrade from the seeded 200 costs 50, leaving "150 $". It also raises the stat by
        // step and moves the bar's saved fill from 0.2 to 0.4.
        Assert.Contains("popup: Upgrade Sucessful", Run("ModifyTukTukManager." + upgrade));
        Assert.Equal(before + step, PlayerPrefs.GetFloat(stat));
        Assert.Equal("150 $", Find<Text>("Cash").text);
        Assert.Contains(bar + "=0.4f" + Environment.NewLine, Run("prefs"));

        PlayerPrefs.SetFloat(stat, cap);
        Assert.Contains("popup: Fully Upgrated", Run("ModifyTukTukManager." + upgrade));
        PlayerPrefs.SetInt("CurrentAmount", 40);
        // The stat is still at its cap here, yet the message is "Not Enough Amount". With only 40
        // of the needed 50, the cash check therefore comes before the cap check. Neither the stat
        // nor the shown cash changes.
        Assert.Contains("popup: Not Enough Amount", Run("ModifyTukTukManager." + upgrade));
        Assert.Equal(cap, PlayerPrefs.GetFloat(stat));
        Assert.Equal("40 $", Find<Text>("Cash").text);
    }

    [Fact]
    public void J11_ARewardedVideoEarnsFifty()
    {
        Assert.Contains("popup: Congratulations!", Play(ToModify.Append("AdsManager.ShowRewardedVideo").ToArray()));
        // The seeded 200 plus the reward of 50 gives 250.
        Assert.Equal(250, PlayerPrefs.GetInt("CurrentAmount"));
    }

    [Fact]
    public void J12_LoadingWaitsTwoSecondsThenPausesTheMusicAndLoadsTheGame()
    {
        // After one second of the two-second loading wait, the scene is still Loading and the
        // music is still playing.
        Play(ToModify.Concat(new[] { "ModifyTukTukManager.NextButtonPressed", "wait 1" }).ToArray());
        Assert.Equal("Loading", Scene());
        Assert.True(MusicPlaying());
        Run("wait 1");
        Assert.Equal("Game", Scene());
        Assert.False(MusicPlaying());
    }

    [Fact]
    public void J13_TheTukTukWearsTheSavedColourAndStatsAndTheMarkerTurns()
    {
        Play(ToModify.Concat(new[] { "ModifyTukTukManager.ChangeRikshaColourButtonPressed 2", "ModifyTukTukManager.MaxSpeedUpgradeButtonPressed",
            "ModifyTukTukManager.MaxEngineTorqueUpgradeButtonPressed", "ModifyTukTukManager.NextButtonPressed", "wait 2" }).ToArray());
        Assert.Equal("Colour2", Find<Renderer>("TukTuk").material.name);
        RCCCarControllerV2 car = Find<RCCCarControllerV2>("TukTuk");
        // Expected stats: speed 50 + 10 = 60, engine torque 1000 + 500 = 1500, while brake torque
        // (1000) and steer angle (40) keep their seeded values.
        Assert.Equal(new[] { 60f, 1500f, 1000f, 40f }, new[] { car.maxSpeed, car.maxEngineTorque, car.maxBrakeTorque, car.maxSteerAngle });
        Transform marker = GameObject.Find("Marker").transform;
        Quaternion before = marker.rotation;
        Engine.Step();
        // Each engine step turns the marker by 0.3° about its z axis. Unity's quaternion ==
        // compares approximately, so float drift does not fail this assertion.
        Assert.Equal(before * Quaternion.Euler(0, 0, 0.3f), marker.rotation);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void J13_TheCameraEndsFacingTheLevelsStartingPoint(bool smooth)
    {
        Play("gui Start");
        PlayerPrefs.SetInt("Level2Locked", 0);
        // Level 2 is unlocked in the save first so that it can be chosen.
        Run("MainMenuUIManager.PlayButtonPressed", "SelectLevelManager.SelectLevelButtonPressed 2", "ModifyTukTukManager.NextButtonPressed", "wait 2");
        LookAtTargetController look = Find<LookAtTargetController>("Main Camera");
        look.smooth = smooth;
        // The camera is reset to identity before the wait, so the assertion shows that it turned
        // itself toward StartingPoint2, in both the smooth and the direct mode.
        look.transform.rotation = Quaternion.identity;
        Run("wait 2");
        Assert.True(Facing(look.transform, GameObject.Find("StartingPoint2").transform));
    }

    [Fact]
    public void J14_HittingAnOkCarStopsItAndFailsTheLevel()
    {
        Play(ToGame);
        Transform car = GameObject.Find("Car").transform, wheel = GameObject.Find("Wheel1").transform;
        Quaternion turned = wheel.rotation;
        Engine.Step();
        // Before the crash, one step turns Wheel1 by 5 × 20 = 100° about x.
        Assert.Equal(turned * Quaternion.Euler(5 * 20f, 0, 0), wheel.rotation);

        string output = Run("crash");
        Assert.Contains("Camera shake", output);
        Assert.Equal("Crash", Sound());
        Assert.False(Find<RCCCarControllerV2>("TukTuk").engineRunning);
        Vector3 at = car.position;
        turned = wheel.rotation;
        Engine.Step();
        // After the crash a step moves neither the car nor its wheel.
        Assert.Equal(at, car.position);
        Assert.Equal(turned, wheel.rotation);
        Run("wait 2");
        Assert.Equal("LevelFailed", Scene());
    }

    [Fact]
    public void J14_OnlyAnOkCarReactsButATrafficTriggerAlwaysFails()
    {
        Play(ToGame);
        // Once its tag is removed, the car ignores the crash: the engine keeps running and the
        // scene stays Game after two seconds.
        GameObject.Find("Car").tag = "Untagged";
        Run("crash", "wait 2");
        Assert.Equal("Game", Scene());
        Assert.True(Find<RCCCarControllerV2>("TukTuk").engineRunning);
        // The trigger command stops the engine and fails the level whatever the car's tag is.
        Run("trigger");
        Assert.False(Find<RCCCarControllerV2>("TukTuk").engineRunning);
        Run("wait 2");
        Assert.Equal("LevelFailed", Scene());
    }

    [Fact]
    public void J15_LevelFailedCostsFiftyAndItsButtonsLead()
    {
        string output = Play(ToGame.Concat(new[] { "trigger", "wait 2" }).ToArray());
        // Failing costs 50 of the seeded 200, leaving 150, and the music resumes in LevelFailed.
        Assert.Equal(150, PlayerPrefs.GetInt("CurrentAmount"));
        Assert.True(MusicPlaying());
        Assert.Contains("interstitial", output);
        Run("LevelFailedManager.MoreGamesButtonPressed");
        Assert.Equal("Button", Sound());
        Run("LevelFailedManager.ReplayButtonPressed");
        Assert.Equal("Loading", Scene());
        // After the replay, the level is failed once more so that the MainMenu button of
        // LevelFailed can be checked.
        Run("wait 2", "trigger", "wait 2", "LevelFailedManager.MainMenuButtonPressed");
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void J16_LevelCompleteEarnsFiftyOpensTheNextLevelAndItsButtonsLead()
    {
        string output = Play(ToGame.Append("finish").ToArray());
        // Completing level 1 earns 50 (200 + 50 = 250) and unlocks level 2 in the save.
        Assert.Equal(250, PlayerPrefs.GetInt("CurrentAmount"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));
        Assert.True(MusicPlaying());
        Assert.Contains("interstitial", output);
        Run("LevelCompleteManager.ReplayButtonPressed");
        Assert.Equal("Loading", Scene());
        // Back at the level select, Lock2 must now be hidden, which shows the unlock has reached
        // the lock icons.
        Run("wait 2", "finish", "LevelCompleteManager.MainMenuButtonPressed", "MainMenuUIManager.PlayButtonPressed");
        Assert.Null(GameObject.Find("Lock2"));
        Run("SelectLevelManager.SelectLevelButtonPressed 1", "ModifyTukTukManager.NextButtonPressed", "wait 2", "finish", "LevelCompleteManager.PlayNextLevelButtonPressed");
        // Play Next Level selects the level after the finished one, 1 + 1 = 2, and loads it.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal("Loading", Scene());
    }

    [Fact]
    public void J17_AnUnpaidPurchaseFailsAndTheAdsStay()
    {
        string output = Play("gui Start", "Store.BuyConsumable", "AdsManager.ShowAds");
        Assert.Contains("OnPurchaseFailed", output);
        // Play wiped the save, so GetInt falls back to 0 whether or not the failure wrote the key.
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Contains("interstitial", output);
    }

    [Fact]
    public void J17_APaidPurchaseRemovesTheAds()
    {
        Play("gui Start");
        // Paid is static and shared by all tests. The finally block sets it back to false so that
        // later purchases fail again, as J17_AnUnpaidPurchaseFailsAndTheAdsStay expects.
        StandInStore.Paid = true;
        try
        {
            Assert.Contains("ProcessPurchase: PASS", Run("Store.BuyConsumable"));
        }
        finally
        {
            StandInStore.Paid = false;
        }
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.DoesNotContain("interstitial", Run("AdsManager.ShowAds"));
    }

    [Fact]
    public void J17_RestoreRunsOnAnApplePlatformOnly()
    {
        Assert.Contains("Not supported on this platform", Play("gui Start", "Store.RestorePurchases"));
        // Restore is refused on the default Linux platform and runs only once the platform reports
        // an Apple player. The platform is set back in finally so that later tests see Linux
        // again.
        Application.platform = RuntimePlatform.IPhonePlayer;
        try
        {
            Assert.Contains("RestorePurchases continuing: True", Run("Store.RestorePurchases"));
        }
        finally
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }

    [Fact]
    public void J18_TheDemoStartButtonFadesToItsScene()
    {
        // With no commands, Boot leaves the game in Splash until its Start button is pressed.
        Play();
        Assert.Equal("Splash", Scene());
        Run("gui Start");
        Assert.Equal("Menu", Scene());
    }
}
