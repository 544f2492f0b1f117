/*
 * Drives an excavator's three arm hinges and two extra wheels on top of the base wheeled vehicle.
 * The digital control moves the first two arm joints, the up/down control moves the third, and
 * stopLine halts only the third. All arm motions share one audio source and one playing flag, so
 * any of them can start or stop the sound for all. Motor structs are copied from the joints in
 * onAwake, which must therefore run before any control or acceleration call.
 */
using UnityEngine;

public class Excavator : BaseWheeledVehicle
{
    public HingeJoint2D armJoint1;
    public HingeJoint2D armJoint2;
    public HingeJoint2D armJoint3;
    public AudioSource armAudioSource;
    public WheelJoint2D wheel3;
    public WheelJoint2D wheel4;

    /// <summary>
    /// Working copies of the wheel motors; JointMotor2D is a struct, so each change is applied by
    /// assigning it back to the joint.
    /// </summary>
    JointMotor2D jointMotor3;
    JointMotor2D jointMotor4;

    JointMotor2D armJoint1Motor;
    JointMotor2D armJoint2Motor;
    JointMotor2D armJoint3Motor;

    bool armAudioPlaying = false;

    public override void onAwake()
    {
        armJoint1Motor = armJoint1.motor;
        armJoint2Motor = armJoint2.motor;
        armJoint3Motor = armJoint3.motor;

        jointMotor3 = wheel3.motor;
        jointMotor4 = wheel4.motor;
    }

    protected override void applyAcceleration()
    {
        base.applyAcceleration();

        // Wheels 3 and 4 get the speed the base call left in currentSpeed, so they turn at that
        // same speed.
        jointMotor3.motorSpeed = currentSpeed;
        wheel3.motor = jointMotor3;

        jointMotor4.motorSpeed = currentSpeed;
        wheel4.motor = jointMotor4;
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
        // Vertical input is scaled by the inherited direction and horizontal input is not.
        // Example: dirX 1 and dirY -1 with direction 1 give joint 1 a speed of -20 and joint 2 a
        // speed of 20, both at torque 200.
        armJoint1Motor.motorSpeed = (dirY * 20f) * direction;
        armJoint1Motor.maxMotorTorque = 200f;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = (dirX * 20f);
        armJoint2Motor.maxMotorTorque = 200f;
        armJoint2.motor = armJoint2Motor;

        // The sound stops only when both axes are zero.
        if(dirX == 0f && dirY == 0f)
        {
            if(armAudioPlaying == true)
            {
                armAudioSource.Stop();
                armAudioPlaying = false;
            }
        }
        else
        {
            if (armAudioPlaying == false)
            {
                armAudioSource.Play();
                armAudioPlaying = true;
            }
        }
    }

    public override void onUpDownControllerChanged(float y)
    {
        armJoint3Motor.motorSpeed = (y * 50f) * direction;
        armJoint3Motor.maxMotorTorque = 50f;
        armJoint3.motor = armJoint3Motor;

        // This path starts the sound on any call, including y zero. The sound is stopped by
        // stopLine, by a zero digital input, or on deactivation.
        if (armAudioPlaying == false)
        {
            armAudioSource.Play();
            armAudioPlaying = true;
        }
    }

    public override void stopLine()
    {
        armJoint3Motor.motorSpeed = 0f;
        armJoint3Motor.maxMotorTorque = 100f;
        armJoint3.motor = armJoint3Motor;

        if (armAudioPlaying == true)
        {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override int setSpeed()
    {
        return 220;
    }

    public override int setMaxTorque()
    {
        return 500;
    }

    public override int setAcceleration()
    {
        return 300;
    }

	public override void onActivateVehicle()
	{
        gameScene.displayController(true, true, true, false);
	}

	public override VehicleType getVehicleType()
	{
		return VehicleType.EXCAVATOR;
	}

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_EXCAVATOR;
    }

    public override void onDeactivateVehicle()
    {
        base.onDeactivateVehicle();

        armJoint1Motor.motorSpeed = 0f;
        armJoint1Motor.maxMotorTorque = 200f;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = 0f;
        armJoint2Motor.maxMotorTorque = 200f;
        armJoint2.motor = armJoint2Motor;

        armJoint3Motor.motorSpeed = 0f;
        armJoint3Motor.maxMotorTorque = 100f;
        armJoint3.motor = armJoint3Motor;

        if (armAudioPlaying == true)
        {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }
}
