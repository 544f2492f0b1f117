/*
 * Drives the one arm hinge of a loadable vehicle from the up/down control, plays the arm sound
 * while it is driven, and stops both when stopLine or onDeactivateVehicle runs. The motor settings
 * are kept in a struct field copied from the joint in onAwake, so onAwake must run before any
 * control call. Both audio sources are muted at start when the sound setting is off.
 */
using UnityEngine;

public class DumpTruck : BaseLoadableVehicle
{
    public HingeJoint2D armJoint1;
    public AudioSource armAudioSource;

    /// <summary>
    /// Working copy of the joint's motor; JointMotor2D is a struct, so a change takes effect only
    /// when it is assigned back to armJoint1.motor.
    /// </summary>
    JointMotor2D armJoint1Motor;

    /// <summary>
    /// Tracks whether armAudioSource is playing, so Play and Stop are each issued once per move
    /// instead of on every control call.
    /// </summary>
    bool armAudioPlaying = false;

    public override void onAwake()
    {
        armJoint1Motor = armJoint1.motor;
    }

    public override void onStart()
    {
        if (GameManager.getInstance.SETTING_SOUND_ENABLED == false)
        {
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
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
        // Example: y 1 with direction -1 gives a motor speed of -15; torque is set back to 100 on
        // every call.
        armJoint1Motor.motorSpeed = (y * 15f) * direction;
        armJoint1Motor.maxMotorTorque = 100f;
        armJoint1.motor = armJoint1Motor;

		if (armAudioPlaying == false)
		{
			armAudioSource.Play();
			armAudioPlaying = true;
		}
    }

    public override void stopLine()
    {
        armJoint1Motor.motorSpeed = 0f;
        armJoint1Motor.maxMotorTorque = 100f;
        armJoint1.motor = armJoint1Motor;

		if (armAudioPlaying == true)
		{
			armAudioSource.Stop();
			armAudioPlaying = false;
		}
    }

    public override int setSpeed()
    {
        return 210;
    }

    public override int setMaxTorque()
    {
        return 100;
    }

    public override int setAcceleration()
    {
        return 300;
    }

    public override void onActivateVehicle()
    {
        gameScene.displayController(false, true, true, false);
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.DUMP_TRUCK;
    }

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_DUMP_TRUCK;
    }

    public override void onDeactivateVehicle()
    {
        base.onDeactivateVehicle();

        armJoint1Motor.motorSpeed = 0f;
        armJoint1Motor.maxMotorTorque = 100f;
        armJoint1.motor = armJoint1Motor;

        if (armAudioPlaying == true)
        {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override string getLoadOnVehicleString()
    {
        return GameManager.getInstance.getTextLoader().LOAD_ON_DUMP_TRUCK;
    }
}
