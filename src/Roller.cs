/*
 * Defines the roller as a wheeled vehicle whose per-frame and controller hooks do nothing. It
 * supplies fixed driving values (speed 100, torque 10, acceleration 300), its vehicle type and its
 * drive label.
 */
using com.zenmevio.constructioncity2;
using UnityEngine;

public class Roller : BaseWheeledVehicle
{
    public Rigidbody2D rollerBody;
    public override void onAwake()
    {

    }

    public override void onStart()
    {
        // Engine audio is muted once at start when sound is disabled in the game settings.
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED)
        {
            engineAudioSource.mute = true;
        }
    }

    public override void onUpdate()
    {

    }

    public override void onDigitalControllerChanged(float dirX, float dirY)
    {

    }

    public override void onUpDownControllerChanged(float y)
    {

    }

    public override int setSpeed()
    {
        return 100;
    }

    public override int setMaxTorque()
    {
        return 10;
    }

    public override int setAcceleration()
    {
        return 300;
    }

    public override void onActivateVehicle()
    {
        // Chooses which on-screen controls appear while this vehicle is driven, through the
        // scene's displayController flags.
        gameScene.displayController(false, false, true, false);
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.ROLLER;
    }

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_ROLLER;
    }
}
