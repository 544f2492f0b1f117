// Jobs 8, 9 and 10: playing a level (scene 2), its pause and result windows and its helpers.
using System.Globalization;
using TMPro;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>A level of the first two worlds started from its tile, the objectives window and the tutorial closed.</summary>
    public static GameRun Level(int level = 1)
    {
        // Levels above 24 are opened from the docks world as tile (level - 24); the others are
        // opened from mountains. For example, Level(26) sets world2MaxUnlockedLevel to 2 and taps
        // level2. Only the max unlocked level of the chosen world is raised, to the requested
        // tile.
        var run = new GameRun("map");
        if (level > 24)
        {
            GameManager.getInstance.world2MaxUnlockedLevel = level - 24;
            run.Do("tap docks", "tap level" + (level - 24), "wait 1.5");
        }
        else
        {
            GameManager.getInstance.world1MaxUnlockedLevel = level;
            run.Do("tap mountains", "tap level" + level, "wait 1.5");
        }
        CloseWindows(run);
        return run;
    }

    /// <summary>
    /// Waits 2.1 seconds before tapping MYCloseTips, then taps screen point (640, 100). The
    /// tutorial test shows that this tap hides tutorialCommon.
    /// </summary>
    static void CloseWindows(GameRun run) => run.Do("wait 2.1", "tap MYCloseTips", "tap 640 100");

    /// <summary>
    /// Meets level 1's three objectives in their order: the excavator at (5, -2), the stone, then
    /// the box at (10, -2.5). The waits give each objective its time to register. The final tap
    /// closes the tips window that follows.
    /// </summary>
    static void CompleteLevel1(GameRun run) =>
        run.Do("place excavator 5 -2", "wait 0.5", "place stone 1.7 -1.1", "wait 4", "place box 10 -2.5", "wait 4", "tap MYCloseTips");

    /// <summary>
    /// Looked up on every access, because restarting a level replaces the GameScene; the pause test
    /// asserts a new instance after restart.
    /// </summary>
    static GameScene Scene => GameRun.Find<GameScene>();
    static MenuWindow Result => GameRun.Find<MenuWindow>();

    [Fact]
    public void TheLevelFileBuildsTheLevelAndTheControlsDriveTheVehicles()
    {
        var run = new GameRun("map");
        run.Do("tap mountains", "tap level1");
        // The level is loaded while the current culture uses a comma as its decimal separator. The
        // vertex check then shows the level file's decimals, such as -6.4, are not read by that
        // culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        run.Do("wait 2");
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal(new Vector2(-6.4f, 0), GameRun.Find<Ferr2D_Path>().pathVerts[0]);

        // A second run, started through Level() with the windows closed, replaces the first.
        run = Level();
        var excavator = GameRun.Find<Excavator>();
        Assert.NotNull(GameRun.Find<DumpTruck>());
        Assert.Equal(2, GameRun.Find<Ferr2D_Path>().pathVerts.Count);
        Assert.NotNull(GameRun.Named("tip"));
        Assert.False(GameRun.Named("destroyButton").activeSelf);

        // Pressing the left-right controller at (1, 0) drives all wheels with a negative motor
        // speed; wheel1 and wheel4 are asserted equal.
        run.Do("press leftRightController 1 0", "wait 0.5");
        Assert.True(excavator.wheel1.motor.motorSpeed < 0);
        Assert.Equal(excavator.wheel1.motor.motorSpeed, excavator.wheel4.motor.motorSpeed);
        // A press at (0.9, 0) on the pad moves arm joint 2 at speed 20 and leaves joint 1 at 0.
        // Releasing the pad stops joint 2 again.
        run.Do("release", "press padbase 0.9 0");
        Assert.Equal(20f, excavator.armJoint2.motor.motorSpeed);
        Assert.Equal(0f, excavator.armJoint1.motor.motorSpeed);
        run.Do("release");
        Assert.Equal(0f, excavator.armJoint2.motor.motorSpeed);

        // Switching makes vehicle 1 current and hides the excavator's arm pad.
        run.Do("tap switchButton");
        Assert.Equal(1, Scene.currentVehicleID);
        Assert.False(GameRun.Named("padbase").activeSelf);
        // The destroy button only shows once the excavator's drive objective is met and vehicle 0
        // is current again. Destroying the excavator removes it and hides the switch button.
        run.Do("place excavator 5 -2", "wait 0.5", "tap MYCloseTips", "tap switchButton");
        Assert.Equal(0, Scene.currentVehicleID);
        Assert.True(GameRun.Named("destroyButton").activeSelf);
        run.Do("tap destroyButton");
        Assert.Null(GameRun.Find<Excavator>());
        Assert.False(GameRun.Named("switchButton").activeSelf);
    }

    [Fact]
    public void ObjectivesCompleteInOrderAndTheLastOneRewardsTheLevel()
    {
        var run = Level();
        TextLoader texts = GameManager.getInstance.getTextLoader();
        // Placing the stone first does not advance the objectives: the text still asks for the
        // excavator, so objectives are met only in their order.
        run.Do("place stone 1.7 -1.1", "wait 4");
        Assert.Contains("excavator", Scene.objectivesText.text);

        // One second after the excavator arrives, the dump truck objective is shown with its
        // progress clock near full scale. Three seconds later the object-placing objective text
        // appears.
        run.Do("place excavator 5 -2", "wait 1");
        Assert.Contains("dump truck", Scene.objectivesText.text);
        Assert.True(GameRun.Named("progressClock").transform.localScale.x > 0.9f);
        run.Do("wait 3");
        Assert.Equal(texts.OBJECTIVE_PLACE_OBJECT, Scene.objectivesText.text);

        // Placing the box meets the last objective and opens the trafic window. It also stores 2
        // under prefsWorld1, which is level 2 unlocked.
        run.Do("place box 10 -2.5", "wait 4", "tap MYCloseTips");
        Assert.True(GameRun.Named("traficWindow").activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("prefsWorld1"));
        run.Do("tap continue", "wait 2.1");
        Assert.Equal(texts.LEVEL_COMPLETED, Result.text.text);
        int reward = PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount);
        // The gold count starts at zero in a fresh save folder, so the stored count is the reward
        // itself, shown as "x " followed by the number.
        Assert.InRange(reward, 500, 1000);
        Assert.Equal("x " + reward, Result.m_GoldNum.text);

        // Back from the result loads level "2", whose scene holds a box.
        run.Do("tap back", "wait 1.5");
        Assert.Equal("2", GameManager.getInstance.levelToLoad);
        Assert.NotNull(GameRun.Named("box"));
    }

    [Fact]
    public void EveryLevelTheMapOffersHasItsFile()
    {
        var run = new GameRun("map");
        GameManager manager = GameManager.getInstance;
        // All seven worlds are opened up to 24 so that every tile shows its number.
        manager.world1MaxUnlockedLevel = manager.world2MaxUnlockedLevel = manager.world3MaxUnlockedLevel = manager.world4MaxUnlockedLevel =
            manager.world5MaxUnlockedLevel = manager.world6MaxUnlockedLevel = manager.world7MaxUnlockedLevel = 24;
        var offered = new System.Collections.Generic.HashSet<string>();
        foreach (string world in new[] { "mountains", "docks", "city", "snowland", "forest", "premium", "hard" })
        {
            run.Do("tap " + world);
            for (int i = 1; i <= 24; i++)
            {
                // Tile numbers go into a set, so duplicates collapse. A final count of 7 × 24 + 3
                // = 171 means every tile and bonus tile names a distinct level, and each must have
                // a file under levels/.
                offered.Add(GameRun.Named("level" + i).GetComponent<LevelIcon>().number.text);
            }
            run.Do("tap close");
        }
        for (int i = 1; i <= 3; i++)
        {
            offered.Add(GameRun.Named("bonus" + i).GetComponent<BonusLevelIcon>().levelID.ToString());
        }
        Assert.Equal(7 * 24 + 3, offered.Count);
        Assert.All(offered, id => Assert.True(Resources.Load("levels/" + id) != null, "no file for level " + id));
    }

    [Fact]
    public void ACarelessDriveDoesNotMeetTheDriveObjective()
    {
        var run = Level();
        // Right after a driven-then-placed excavator arrives, the drive objective is still
        // pending. It is met only one second later.
        run.Do("press leftRightController 1 0", "wait 1", "release", "place excavator 5 -2");
        Assert.Contains("excavator", Scene.objectivesText.text);
        run.Do("wait 1");
        Assert.Contains("dump truck", Scene.objectivesText.text);
    }

    [Fact]
    public void TheWorldsLastLevelAndABonusLevelHaveTheirOwnWindows()
    {
        // On a world's last level the pause window hides skip. Meeting the objective shows the
        // world-completed text, and world1MaxUnlockedLevel stays at 24.
        var run = Level(24);
        run.Do("tap pauseButton");
        Assert.False(Result.skip.activeSelf);
        run.Do("back", "place excavator 8 -2", "wait 0.5");
        Assert.Equal(GameManager.getInstance.getTextLoader().LEVEL_WORLD_COMPLETED, Result.text.text);
        Assert.Equal(24, GameManager.getInstance.world1MaxUnlockedLevel);

        run = new GameRun("map");
        // A bonus level ends in the menu window without the trafic window and without a back
        // button.
        GameManager.getInstance.unlockBonus1();
        run.Do("tap bonus", "tap bonus1", "wait 1.5");
        CloseWindows(run);
        run.Do("place dumpTruck 6 -2", "wait 0.5");
        Assert.True(GameRun.Named("menuWindow").activeSelf);
        Assert.False(GameRun.Named("traficWindow").activeSelf);
        Assert.False(Result.back.activeSelf);
        Assert.Equal(GameManager.getInstance.getTextLoader().LEVEL_COMPLETED, Result.text.text);
    }

    [Fact]
    public void AHardHitOnTheOilBarrelExplodesItAndFailsTheLevel()
    {
        var run = Level();
        var barrel = GameRun.Find<OilBarrel>();
        // Hits of 2.9 and 6 leave the health bar at scale 0.4 without an explosion. A third hit of
        // 6 explodes the barrel and fails the level.
        run.Do("hit oil excavator 2.9", "hit oil excavator 6");
        Assert.False(barrel.explosion.activeSelf);
        Assert.Equal(0.4f, barrel.healthBar.healthTransform.localScale.x, 3);
        run.Do("hit oil excavator 6");
        Assert.True(barrel.explosion.activeSelf);
        Assert.Equal(GameManager.getInstance.getTextLoader().LEVEL_FAILED, Result.text.text);
        // 2.1 seconds after a failure the result window offers restart but not back.
        run.Do("wait 2.1");
        Assert.True(Result.restart.activeSelf);
        Assert.False(Result.back.activeSelf);
    }

    [Fact]
    public void PauseFreezesTimeUntilResumedAndTheWindowRestartsOrExits()
    {
        var run = Level();
        // Pausing sets the time scale to 0. Back toggles: the first back resumes at 1 and hides
        // the window, and the second back pauses again.
        run.Do("tap pauseButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameManager.getInstance.getTextLoader().LEVEL_PAUSED, Result.text.text);
        run.Do("back");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameRun.Named("menuWindow").activeSelf);

        run.Do("back");
        Assert.Equal(0f, Time.timeScale);
        GameScene before = Scene;
        // Restart reloads the game scene with a new GameScene and puts the time scale back to 1.
        run.Do("tap restart", "wait 1.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotSame(before, Scene);
        Assert.Equal("game", Engine.sceneName);

        CloseWindows(run);
        // Back pauses the game, and exit from the pause window loads the map.
        run.Do("back", "tap exit", "wait 1.5");
        Assert.Equal("map", Engine.sceneName);
    }

    [Fact]
    public void TheFirstSkipIsFreeAndLaterOnesGoThroughAVideo()
    {
        var run = Level();
        // The first skip costs nothing. It loads level 2, unlocks it and leaves skipLevelCount at
        // -1. The second skip goes through a watched video and loads level 3.
        run.Do("tap pauseButton", "tap skip", "wait 1.5");
        Assert.Equal("2", GameManager.getInstance.levelToLoad);
        Assert.Equal(2, GameManager.getInstance.world1MaxUnlockedLevel);
        Assert.Equal(-1, GameManager.getInstance.skipLevelCount);

        CloseWindows(run);
        string log = run.Do("tap pauseButton", "tap skip", "wait 1.5");
        Assert.Contains("UnlockNextLevel (video watched)", log);
        Assert.Equal("3", GameManager.getInstance.levelToLoad);
    }

    [Fact]
    public void DoublingTheCoinsByVideoGivesTheRewardAgainAndHidesTheDoubleButton()
    {
        var run = Level();
        CompleteLevel1(run);
        run.Do("tap continue");
        Assert.True(Result.m_double.activeSelf);
        // The gold text reads "x N", so Substring(2) leaves N.
        int reward = int.Parse(Result.m_GoldNum.text.Substring(2));
        run.Do("tap double");
        Assert.False(Result.m_double.activeSelf);
        Assert.Equal(2 * reward, PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount));
    }

    [Fact]
    public void HelpAndTipOpenTheirWindowsAndTheSkipPageComesAfterFortySeconds()
    {
        var run = Level();
        // The tip window reaches scale 1 within 0.6 seconds of opening, and scale 0 within 0.6
        // seconds of closing.
        Transform tip = GameRun.Named("tipWindow").transform;
        run.Do("tap tip", "wait 0.6");
        Assert.Equal(1f, tip.localScale.x, 2);
        run.Do("tap tipClose", "wait 0.6");
        Assert.Equal(0f, tip.localScale.x, 2);

        run.Do("tap helpButton");
        Assert.True(UnityCallSDK.bShowMask);
        run.Do("tap MYCloseTips");
        Assert.False(UnityCallSDK.bShowMask);

        // Time.time also counts the earlier waits of Level() and this test. Polling in 0.5 second
        // steps, at most 20 times, finds when the skip page opens, which must fall between 40 and
        // 43 seconds. Its close button appears 2.1 seconds later.
        run.Do("wait 30");
        Assert.False(GameRun.Named("skipPage").activeSelf);
        for (int i = 0; i < 20 && !GameRun.Named("skipPage").activeSelf; i++)
        {
            run.Do("wait 0.5");
        }
        Assert.InRange(Time.time, 40, 43);
        Assert.False(GameRun.Named("skipPageClose").activeSelf);
        run.Do("wait 2.1");
        Assert.True(GameRun.Named("skipPageClose").activeSelf);
    }

    [Fact]
    public void TheFirstLevelsTutorialShowsOnce()
    {
        var run = new GameRun("map");
        // The tutorial shows on the first start of level 1. After a restart of the same level it
        // stays hidden.
        run.Do("tap mountains", "tap level1", "wait 1.5", "wait 2.1", "tap MYCloseTips");
        Assert.True(GameRun.Named("tutorialCommon").activeSelf);
        run.Do("tap 640 100");
        Assert.False(GameRun.Named("tutorialCommon").activeSelf);

        run.Do("back", "tap restart", "wait 1.5", "wait 2.1", "tap MYCloseTips");
        Assert.False(GameRun.Named("tutorialCommon").activeSelf);
    }
}
