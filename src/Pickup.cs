/*
 * Defines the pickup as a loadable vehicle whose per-frame and controller hooks do nothing. It
 * supplies fixed driving values (speed 800, torque 10, acceleration 500), its vehicle type and its
 * drive and load labels.
 */
using com.zenmevio.constructioncity2;

public class Pickup : BaseLoadableVehicle
{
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
        return 800;
    }

    public override int setMaxTorque()
    {
        return 10;
    }

    public override int setAcceleration()
    {
        return 500;
    }

    public override void onActivateVehicle()
    {
        // Chooses which on-screen controls appear while this vehicle is driven, through the
        // scene's displayController flags.
        gameScene.displayController(false, false, true, false);
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.PICKUP;
    }

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_PICKUP;
    }

    public override string getLoadOnVehicleString()
    {
        return GameManager.getInstance.getTextLoader().LOAD_ON_PICKUP;
    }
}
