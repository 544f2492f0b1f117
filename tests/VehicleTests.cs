// Job 8: every vehicle that the game scripts is driven in a shipped level; hooks and trailers.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Loads each vehicle in its level, presses every active control, and checks that a snapshot of the
/// vehicle's driven parts changes. Parts builds that snapshot by reflection over the vehicle's
/// public fields, turning joint motor speeds, rope lengths, particle emission flags and body states
/// into one string. A changed string therefore means the control moved something. The same snapshot
/// shows that switching away while a control is held stops the vehicle, and the hook test follows
/// the scene's hookedObjects list.
/// </summary>
public class VehicleTests
{
    /// <summary>
    /// Each level is paired with its vehicle's component type name. The vehicle is the first child
    /// of the object named after it with Right appended.
    /// </summary>
    static readonly (int level, string vehicle)[] Levels =
    {
        (3, "TelescopicCrane"), (4, "FireTruck"), (5, "Ladder"), (6, "CementTruck"), (7, "Tipper"), (8, "Truck"),
        (9, "Roller"), (10, "WreckingCrane"), (11, "HydraulicBraker"), (12, "TrashTruck"), (13, "Helicopter"),
        (14, "TowerCrane"), (15, "TowTruck"), (16, "ContainerTruck"), (17, "ContainerStacker"), (18, "SelfLoader"),
        (19, "SkidLoader"), (20, "Bulldozer"), (21, "TeleForklift"), (22, "Pickup"), (23, "Boat"),
    };

    /// <summary>What a vehicle's script drives: its joints' motors and ropes, its particles and bodies.</summary>
    static string Parts(BaseVehicle vehicle) =>
        string.Join(" ", vehicle.GetType().GetFields().Select(f => f.GetValue(vehicle) switch
        {
            HingeJoint2D j => j.motor.motorSpeed.ToString(),
            WheelJoint2D j => j.motor.motorSpeed.ToString(),
            SliderJoint2D j => j.motor.motorSpeed.ToString(),
            DistanceJoint2D j => j.distance.ToString(),
            ParticleSystem p => p.emission.enabled.ToString(),
            Rigidbody2D b => b.velocity + " " + b.force + " " + b.rotation,
            _ => "",
        }));

    [Fact]
    public void EachVehicleOpensInItsLevelAndItsControlsDriveItsOwnParts()
    {
        foreach (var (level, name) in Levels)
        {
            var run = LevelTests.Level(level);
            var vehicle = (BaseVehicle)GameRun.Named(name + "Right").transform.GetChild(0).GetComponent(name);
            Assert.Contains("button " + vehicle.name, run.Do("show"));
            // Catch is pressed only on vehicles that have a ParticleSystem field, and controls
            // that are inactive in the level are skipped.
            bool sprays = vehicle.GetType().GetFields().Any(f => f.FieldType == typeof(ParticleSystem));
            foreach (var (control, dx, dy) in new[] { ("padbase", 0.6f, 0.6f), ("leftRightController", 1f, 0f), ("upDownController", 0f, 0.6f), ("catchButton", 0f, 0f) })
            {
                if (!GameRun.Named(control).activeSelf || (control == "catchButton" && !sprays))
                {
                    continue;
                }
                string before = Parts(vehicle);
                // The pad is pushed diagonally, the controllers toward one end and catch in place.
                // After 0.2 seconds the snapshot must differ, and release then ends the press
                // before the next control.
                run.Do($"press {control} {dx} {dy}", "wait 0.2");
                Assert.True(before != Parts(vehicle), name + " does not answer " + control);
                run.Do("release", "wait 0.2");
            }
            Assert.DoesNotContain("Exception", run.log);
        }
    }

    [Fact]
    public void AVehicleLeftWhileItsControlIsHeldStopsWhatThatControlDrove()
    {
        foreach (var (level, name) in new[] { (13, "Helicopter"), (14, "TowerCrane") })
        {
            var run = LevelTests.Level(level);
            var vehicle = (BaseVehicle)GameRun.Named(name + "Right").transform.GetChild(0).GetComponent(name);
            // The pad is held down while switching to the other vehicle. The snapshot taken then
            // must still match a second later.
            run.Do("press padbase 0 -0.6", "button GameScene.handleSwitchVehicle", "wait 0.2");
            string left = Parts(vehicle);
            run.Do("wait 1");
            Assert.Equal(left, Parts(vehicle));
        }
    }

    [Fact]
    public void AHookCatchesOnlyWhatIsUnderItAndItsLoadCountsOnceDropped()
    {
        var run = LevelTests.Level(13);
        var scene = GameRun.Find<GameScene>();
        // Catch tapped while the box is outside the hook trigger hooks nothing.
        run.Do("tap catchButton", "enter hookTrigger box", "exit hookTrigger box", "tap catchButton");
        Assert.Empty(scene.hookedObjects);

        // The hooked box placed at (10, -2.5) keeps the level open. The next catch tap drops it,
        // empties hookedObjects and opens the result window.
        run.Do("enter hookTrigger box", "tap catchButton", "place box 10 -2.5", "wait 4");
        Assert.Single(scene.hookedObjects);
        Assert.False(GameRun.Named("menuWindow").activeSelf);
        run.Do("tap catchButton", "wait 4");
        Assert.Empty(scene.hookedObjects);
        Assert.True(GameRun.Named("menuWindow").activeSelf);
    }
}
