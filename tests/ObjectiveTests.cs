// Job 8: each objective kind that the loader knows, played to its end, the rules they rest on, and
// the level features.
using UnityEngine;
using Xunit;

/// <summary>
/// Plays levels through scripted commands on a GameRun and checks that each objective is reached
/// only under the conditions it needs. Most tests load a level with LevelTests.Level and find the
/// objective's component. Each first drives the objective in a way that must not count and asserts
/// nothing changed, then drives it correctly and checks Completed. FeatureTests covers the moving
/// platforms, conveyor, step buttons, gates, rotors and bridge snapping of levels 26 to 29, judged
/// by body velocities and joint motor speeds.
/// </summary>
public class ObjectiveTests
{
    /// <summary>The level is complete: the result window, or on levels below 8 the traffic window first.</summary>
    static bool Completed => GameRun.Named("menuWindow").activeSelf || GameRun.Named("traficWindow").activeSelf;

    [Fact]
    public void ATruckConnectsItsTrailerOnlyWithinReach()
    {
        var run = LevelTests.Level(8);
        var trailer = GameRun.Find<BaseTrailer>();
        // Tapping catch before the trailer sensor has seen the truck must leave the trailer
        // unconnected.
        run.Do("tap catchButton");
        Assert.False(trailer.isConnected());
        // Once the trailer enters the sensor, the same tap connects it. The half-second wait lets
        // the stand hide and the completion window open before the checks.
        run.Do("enter trailerSensor trailerRight", "tap catchButton", "wait 0.5");
        Assert.True(trailer.isConnected());
        Assert.False(trailer.trailerStand.activeSelf);
        Assert.True(Completed);
    }

    [Fact]
    public void OnlyHardBlowsOfTheBallBreakABrick()
    {
        var run = LevelTests.Level(10);
        var brick = GameRun.Find<Brick>();
        // Neither a ball blow of 0.5 nor a wrecking-crane blow of 5 plays the hit sound, so a weak
        // ball blow does not count and neither does a crane blow, however hard.
        run.Do("hit brick ball 0.5", "hit brick wreckingCrane 5");
        Assert.False(brick.hitAudioSource.isPlaying);
        // A ball blow of 2.9 plays the hit sound yet keeps the intact sprite. The two blows of 3
        // after it first swap in the damaged sprite and then destroy the brick.
        run.Do("hit brick ball 2.9");
        Assert.True(brick.hitAudioSource.isPlaying);
        Assert.Equal("brick", brick.spriteRenderer.sprite.name);
        run.Do("hit brick ball 3");
        Assert.Equal("brickDamaged", brick.spriteRenderer.sprite.name);
        Assert.False(brick.isDestroyed());
        run.Do("hit brick ball 3", "wait 0.5");
        Assert.True(brick.isDestroyed());
        Assert.True(Completed);
    }

    [Fact]
    public void TheBrakersDrillBreaksABrickAfterElevenBlows()
    {
        var run = LevelTests.Level(11);
        var brick = GameRun.Find<Brick>();
        // Ten rounds of a 2 blow and a 3 blow leave the brick damaged but standing. The next 3
        // blow destroys it, which is the eleventh blow of 3, so the blows of 2 add nothing toward
        // the count.
        for (int i = 0; i < 10; i++)
        {
            run.Do("hit brick drill 2", "hit brick drill 3");
        }
        Assert.Equal("brickDamaged", brick.spriteRenderer.sprite.name);
        Assert.False(brick.isDestroyed());
        run.Do("hit brick drill 3", "wait 0.5");
        Assert.True(Completed);
    }

    [Fact]
    public void TheCementTruckFillsTheFormOnlyWhilePouring()
    {
        var run = LevelTests.Level(6);
        Transform cement = GameRun.Named("cement").transform;
        float start = cement.position.y;
        // The same 60 particles sprayed without catch held must leave the cement's height
        // unchanged.
        run.Do("spray cementSensor cementParticles 60");
        Assert.Equal(start, cement.position.y);
        // With catch held for the whole spray, the cement rises to at least -2.7 on y, which
        // completes the level.
        run.Do("press catchButton", "spray cementSensor cementParticles 60", "release", "wait 0.5");
        Assert.True(cement.position.y >= -2.7f);
        Assert.True(Completed);
    }

    [Fact]
    public void TheRollerFlattensTarmacOnlyWhileItMoves()
    {
        var run = LevelTests.Level(9);
        var rock = GameRun.Find<TarmacRock>();
        // Two seconds of roll contact while the roller stands still leave the rock intact. With
        // leftRightController held at x 1, the same contact destroys it.
        run.Do("stay tarmac roll 2");
        Assert.False(rock.isDestroyed());
        run.Do("press leftRightController 1 0", "stay tarmac roll 2", "release", "wait 0.5");
        Assert.True(rock.isDestroyed());
        Assert.True(Completed);
    }

    [Fact]
    public void AFireGrowsAgainWithoutWaterAndGoesOutWithEnough()
    {
        var run = LevelTests.Level(4);
        var fire = GameRun.Find<FireSensor>();
        // 100 water particles lower the fire's sensor height below 1.2 without putting it out.
        // After 6 idle seconds the height has grown again, and 300 more particles put the fire
        // out.
        run.Do("press catchButton", "spray fireSensor water 100", "release");
        float lowered = fire.sensor.size.y;
        Assert.True(lowered < 1.2f);
        run.Do("wait 6");
        Assert.True(fire.sensor.size.y > lowered);
        run.Do("press catchButton", "spray fireSensor water 300", "release", "wait 0.5");
        Assert.True(fire.isExtinguished());
        Assert.True(Completed);
    }

    [Fact]
    public void ABinCountsAsEmptiedOnlyOnceItsBagIsOut()
    {
        var run = LevelTests.Level(12);
        // With the bag in the bin and the truck parked at (2, -2), the objective line still reads
        // the empty-bins text.
        run.Do("enter binSensor bag", "place trashTruck 2 -2", "wait 1");
        Assert.Equal(GameManager.getInstance.getTextLoader().OBJECTIVE_EMPTY_BINS, GameRun.Find<GameScene>().objectivesText.text);
        // Lifting the hooked bin with upDownController held at 0.6 is not enough while the bag is
        // still inside the bin sensor. Only after the bag exits and the control is released does
        // the level complete.
        run.Do("enter hookTrigger bin", "tap catchButton", "press upDownController 0 0.6", "wait 4");
        Assert.False(Completed);
        run.Do("exit binSensor bag", "release", "wait 4");
        Assert.True(Completed);
    }

    [Fact]
    public void TheHoleIsFilledOnceTheStoneIsOffTheHook()
    {
        var run = LevelTests.Level(3);
        // With the stone still on the hook at (8, -2.8), the level is not done. The second catch
        // tap lets it go, and four seconds later the level completes.
        run.Do("enter hookTrigger stone", "tap catchButton", "place stone 8 -2.8", "wait 4");
        Assert.False(Completed);
        run.Do("tap catchButton", "wait 4");
        Assert.True(Completed);
    }
}

/// <summary>
/// Checks level features by their Rigidbody2D velocities and joint motor speeds, read straight
/// after load and again after a placement or a button push.
/// </summary>
public class FeatureTests
{
    [Fact]
    public void PlatformsTurnBackAtTheirEndsAndTheConveyorRuns()
    {
        var run = LevelTests.Level(26);
        var platform = GameRun.Named("platformHorizontal").GetComponent<Rigidbody2D>();
        // The platforms start at unit speed, the horizontal one to the right and the vertical one
        // upward.
        Assert.Equal(new Vector2(1, 0), platform.velocity);
        Assert.Equal(new Vector2(0, 1), GameRun.Named("platformVertical").GetComponent<Rigidbody2D>().velocity);
        // Placing the horizontal platform at x 5 reads zero velocity at once. After a second it
        // runs back at (-1, 0).
        run.Do("place platformHorizontal 5 -1");
        Assert.Equal(Vector2.zero, platform.velocity);
        run.Do("wait 1");
        Assert.Equal(new Vector2(-1, 0), platform.velocity);

        LevelTests.Level(29);
        // In level 29, the fifth conveyor segment moves left at 0.5.
        Assert.Equal(new Vector2(-0.5f, 0), GameRun.Find<Conveyor>().segments[4].GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void StepButtonsOpenTheGatesAndTurnTheRotorBack()
    {
        var run = LevelTests.Level(27);
        var gate = GameRun.Find<Gate>();
        Assert.Equal(Vector2.zero, gate.mainBody.velocity);
        // Pushing both step buttons by 0.1 sends the gate up at 1 with its sound playing, and the
        // GateDown body moves down at 1.
        run.Do("push gateButton 0.1", "push gate2Button 0.1");
        Assert.Equal(new Vector2(0, 1), gate.mainBody.velocity);
        Assert.True(gate.gateAudio.isPlaying);
        Assert.Equal(new Vector2(0, -1), GameRun.Find<GateDown>().mainBody.velocity);

        run = LevelTests.Level(29);
        // rotor1 runs at 50. The start button sets rotor2 to -30, and the stop button sets it to
        // 30.
        Assert.Equal(50f, GameRun.Named("rotor1").GetComponent<Rotor>().rotorJoint.motor.motorSpeed);
        HingeJoint2D rotor = GameRun.Named("rotor2").GetComponent<Rotor>().rotorJoint;
        run.Do("push startButton 0.1");
        Assert.Equal(-30f, rotor.motor.motorSpeed);
        run.Do("push stopButton 0.1");
        Assert.Equal(30f, rotor.motor.motorSpeed);
    }

    [Fact]
    public void ABridgePartSnapsIntoPlaceOnlyOnItsGhost()
    {
        var run = LevelTests.Level(28);
        var part = GameRun.Named("bridgePart1").GetComponent<Bridge>();
        // At (6.2, -3) the part stays enabled. At (6.03, -2.98) it stays enabled while turned 30
        // degrees, and only at -3 degrees does it snap to exactly (6, -3, 0), become static and
        // disable its Bridge script.
        run.Do("place bridgePart1 6.2 -3");
        Assert.True(part.enabled);
        part.transform.rotation = Quaternion.Euler(0, 0, 30);
        run.Do("place bridgePart1 6.03 -2.98");
        Assert.True(part.enabled);
        part.transform.rotation = Quaternion.Euler(0, 0, -3);
        run.Do("place bridgePart1 6.03 -2.98");
        Assert.False(part.enabled);
        Assert.Equal(new Vector3(6, -3, 0), part.transform.position);
        Assert.Equal(RigidbodyType2D.Static, part.GetComponent<Rigidbody2D>().bodyType);
    }
}
