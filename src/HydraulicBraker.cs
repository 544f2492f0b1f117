/*
 * A wheeled vehicle with a two-hinge arm and a sliding drill. The digital pad drives the arm
 * hinges, and the up/down control makes the drill slider hammer back and forth around its lower
 * limit. The drill and arm sounds start and stop with that input. The base class's drive speed is
 * also applied to two more wheels.
 */
using UnityEngine;

public class HydraulicBraker : BaseWheeledVehicle
{
    public HingeJoint2D armJoint1;
    public HingeJoint2D armJoint2;
    public SliderJoint2D armJoint3;
    public WheelJoint2D wheel3;
    public WheelJoint2D wheel4;
    public AudioSource armAudioSource;
    public AudioSource drillAudioSource;

    JointMotor2D armJoint1Motor;
    JointMotor2D armJoint2Motor;
    JointMotor2D armJoint3Motor;
    JointMotor2D jointMotor3;
    JointMotor2D jointMotor4;
    float sliderJointLowerTranslation;
    bool armAudioPlaying;
    bool drillAudioPlaying;
    int drillStepCount;

    public override void onAwake()
    {
        // JointMotor2D is a struct, so copies are kept here; every change has to be written back
        // to the joint's motor property.
        armJoint1Motor = armJoint1.motor;
        armJoint2Motor = armJoint2.motor;
        armJoint3Motor = armJoint3.motor;

        sliderJointLowerTranslation = armJoint3.limits.min;


        jointMotor3 = wheel3.motor;
        jointMotor4 = wheel4.motor;
    }

    protected override void applyAcceleration()
    {
        base.applyAcceleration();
        // The base class sets currentSpeed; the extra wheels get the same motor speed.
        jointMotor3.motorSpeed = currentSpeed;
        wheel3.motor = jointMotor3;
        jointMotor4.motorSpeed = currentSpeed;
        wheel4.motor = jointMotor4;
    }

    public override void onStart()
    {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED)
        {
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
            drillAudioSource.mute = true;
        }

    }

    public override void onUpdate()
    {

    }

    public override void onDigitalControllerChanged(float dirX, float dirY)
    {
        // The first hinge's speed is multiplied by direction, so up on the pad moves the arm the
        // same way on screen whichever way the vehicle faces.
        armJoint1Motor.motorSpeed = dirY * 20 * direction;
        armJoint1Motor.maxMotorTorque = 20;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = dirX * 20;
        armJoint2Motor.maxMotorTorque = 20;
        armJoint2.motor = armJoint2Motor;

        if (dirX == 0 && dirY == 0)
        {
            if (armAudioPlaying)
            {
                armAudioSource.Stop();
                armAudioPlaying = false;
            }
        }
        else
        {
            if (!armAudioPlaying)
            {
                armAudioSource.Play();
                armAudioPlaying = true;
            }
        }
    }

    public override void onUpDownControllerChanged(float y)
    {
        // The counter flips the drill motor on the third call and then on every second call. It
        // drives down (-3) while the translation is at or above the lower limit and up (+3) below
        // it, so the drill oscillates there.
        if (drillStepCount > 1)
        {
            if (armJoint3.jointTranslation >= sliderJointLowerTranslation)
            {
                armJoint3Motor.motorSpeed = -3f;
                armJoint3.motor = armJoint3Motor;
            }
            else
            {
                armJoint3Motor.motorSpeed = 3f;
                armJoint3.motor = armJoint3Motor;
            }
            drillStepCount = 0;
        }
        drillStepCount++;

        if (!drillAudioPlaying)
        {
            drillAudioSource.Play();
            drillAudioPlaying = true;
        }
    }

    public override void stopLine()
    {
        // Zero speed with a torque of 100 holds the drill in place instead of letting it slide
        // freely.
        armJoint3Motor.motorSpeed = 0;
        armJoint3Motor.maxMotorTorque = 100;
        armJoint3.motor = armJoint3Motor;
        if (drillAudioPlaying)
        {
            drillAudioSource.Stop();
            drillAudioPlaying = false;
        }
    }

    /// <summary>
    /// These values are the base class's speed, torque and acceleration settings; this vehicle is
    /// slower and stronger than the Ladder's 500 and 100.
    /// </summary>
    public override int setSpeed()
    {
        return 250;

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
        return VehicleType.HYDRAULIC_BRAKER;
    }

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_HYDRAULIC_BRAKER;
    }
}
