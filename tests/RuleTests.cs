// The rules the jobs rest on: modifiers, level unlocking, try mode and exploding objects.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks rules the level jobs depend on outside any single level. They are timed modifiers with
/// their listener calls, how finishing a level raises a world's unlock counter and saves it, and
/// that a try-mode play leaves that counter alone. A second hit on an exploded barrel must not
/// throw.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Counts start and finish calls so the test can assert that each is sent exactly once.
    /// </summary>
    class Listener : IModifierListener
    {
        public int started, finished;
        public void onModifierStarted(BaseModifier modifier) => started++;
        public void onModifierFinished(BaseModifier modifier) => finished++;
    }

    [Fact]
    public void AModifierRunsAtItsOwnSpeedAndSignalsItsStartAndEnd()
    {
        new GameRun("menu");
        Transform t = new GameObject("scaled").transform;
        // The modifier has a duration of 1 and scales from 0 to 2. Cumulative updates of 0.25,
        // 0.75 and 1.75 seconds give x scales of 0.5, 1.5 and then 2, so overshooting the end
        // clamps at the end value. Start is signalled only on the first update.
        var modifier = new ScaleModifier(t, 1f, 0f, 2f);
        var listener = new Listener();
        modifier.addModifierListener(listener);
        modifier.onUpdate(0.25f);
        Assert.Equal(1, listener.started);
        Assert.Equal(0.5f, t.localScale.x, 3);
        modifier.onUpdate(0.5f);
        Assert.Equal(1.5f, t.localScale.x, 3);
        modifier.onUpdate(1f);
        Assert.Equal(2f, t.localScale.x, 3);
        Assert.True(modifier.isFinished());
        Assert.Equal(1, listener.finished);
        Assert.Equal(1, listener.started);

        // A negative duration keeps the modifier running: the scale keeps changing and it never
        // finishes.
        var endless = new ScaleModifier(t, -1f, 0f, 2f);
        endless.onUpdate(0.25f);
        float first = t.localScale.x;
        endless.onUpdate(0.25f);
        Assert.NotEqual(first, t.localScale.x);
        Assert.False(endless.isFinished());

        t.position = new Vector3(0, 2, 3);
        // Moving x from 0 to 4 over 1 second and updating by 0.5 sets x to 2 and keeps y and z.
        new MoveXModifier(t, 1f, 0f, 4f).onUpdate(0.5f);
        Assert.Equal(new Vector3(2, 2, 3), t.position);
    }

    [Fact]
    public void OnlyTheWorldsHighestOpenLevelOpensTheNextOne()
    {
        new GameRun("menu");
        GameManager gm = GameManager.getInstance;
        // With 5 open, finishing level 3 changes nothing. Finishing level 5 opens 6 and stores it
        // under prefsWorld1.
        gm.world1MaxUnlockedLevel = 5;
        gm.unlockNextLevel(3);
        Assert.Equal(5, gm.world1MaxUnlockedLevel);
        gm.unlockNextLevel(5);
        Assert.Equal(6, gm.world1MaxUnlockedLevel);
        Assert.Equal(6, PlayerPrefs.GetInt("prefsWorld1"));

        gm.world2MaxUnlockedLevel = 1;
        // Level 25 acts as world 2's first level, so it opens world 2 level 2. With 24 open, level
        // 48 leaves the counter at 24. Levels 1001 and 0 change neither world.
        gm.unlockNextLevel(25);
        Assert.Equal(2, gm.world2MaxUnlockedLevel);
        gm.world2MaxUnlockedLevel = 24;
        gm.unlockNextLevel(48);
        Assert.Equal(24, gm.world2MaxUnlockedLevel);
        gm.unlockNextLevel(1001);
        gm.unlockNextLevel(0);
        Assert.Equal(6, gm.world1MaxUnlockedLevel);
    }

    [Fact]
    public void ALevelPlayedInTryModeUnlocksNothing()
    {
        var run = new GameRun("map");
        run.Do("tap mountains", "tap unlockNextLevel", "wait 1.5", "wait 2.1", "tap MYCloseTips");
        // Level 1 is played to its end in try mode. The traffic window shows, but world 1 stays at
        // 1, and the result window offers only exit, with no back and no skip.
        run.Do("place excavator 3 -2", "wait 0.5", "place box 8 -2.5", "wait 4", "tap MYCloseTips");
        Assert.True(GameRun.Named("traficWindow").activeSelf);
        Assert.Equal(1, GameManager.getInstance.world1MaxUnlockedLevel);
        run.Do("tap continue", "wait 2.1");
        MenuWindow result = GameRun.Find<MenuWindow>();
        Assert.False(result.back.activeSelf);
        Assert.True(result.exit.activeSelf);
        Assert.False(result.skip.activeSelf);
    }

    [Fact]
    public void AnExplodedBarrelTakesNoFurtherHits()
    {
        var run = LevelTests.Level();
        // The first 20-force hit explodes the barrel and fails the level. The second hit must not
        // add an exception to the log.
        string log = run.Do("hit oil excavator 20", "hit oil excavator 20");
        Assert.DoesNotContain("EXCEPTION", log);
        Assert.Equal(GameManager.getInstance.getTextLoader().LEVEL_FAILED, GameRun.Find<MenuWindow>().text.text);
    }
}
