/*
 * A wheeled vehicle with a raisable, extendable ladder and a water nozzle. The digital pad drives
 * the ladder's hinge and slider, the up/down control turns the nozzle hinge, and the catch button,
 * switched into pressing mode, sprays water while held. Carrying an object lowers the top speed.
 * Deactivation halts the ladder, the water and the arm sound.
 */
using UnityEngine;

public class Ladder : BaseWheeledVehicle
{
    public HingeJoint2D armJoint1;
    public HingeJoint2D armJoint3;
    public SliderJoint2D slideJoint1;
    public AudioSource armAudioSource;
    public AudioSource waterAudio;
    public ParticleSystem waterParticles;

    JointMotor2D armJoint1Motor;
    JointMotor2D armJoint2Motor;
    JointMotor2D armJoint3Motor;
    bool armAudioPlaying;
    bool waterAudioPlaying;

    public override void onAwake()
    {
        // The motors are struct copies; each change below is assigned back to its joint.
        armJoint1Motor = armJoint1.motor;
        armJoint2Motor = slideJoint1.motor;
        armJoint3Motor = armJoint3.motor;
        // Emission starts off so no water shows until the catch button is held.
        setWaterParicleEnabled(false);

    }

    public override void onStart()
    {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED)
        {
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
            waterAudio.mute = true;
        }

    }
    public override void onUpdate()
    {

    }

    public override void onDigitalControllerChanged(float dirX, float dirY)
    {
        // Speeds are scaled for each joint: the hinge turns at 8 times dirY, adjusted for facing,
        // and the slider moves at 0.4 times dirX, for example 0.4 when extending at full input.
        armJoint1Motor.motorSpeed = dirY * 8f * direction;
        armJoint1Motor.maxMotorTorque = 200;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = dirX * 0.4f;
        armJoint2Motor.maxMotorTorque = 20;
        slideJoint1.motor = armJoint2Motor;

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
        // A high speed with low torque (10) gives a quick nozzle turn that gives way under load.
        armJoint3Motor.motorSpeed = y * 120 * direction;
        armJoint3Motor.maxMotorTorque = 10;
        armJoint3.motor = armJoint3Motor;
    }

    public override int setSpeed()
    {
        return 500;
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
        gameScene.displayController(true, true, true, true);
        // Pressing mode makes the catch control send both press and release, which start and stop
        // the spray.
        gameScene.catchControllerSetPressingMode(true);
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.TELE_CRANE;
    }

    public override void onObjectDestroyed(int explodedObjectID)
    {

    }

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_FIRE_TRUCK;
    }

    public override void onDeactivateVehicle()
    {
        base.onDeactivateVehicle();

        // The ladder joints stop here; the nozzle joint is stopped separately by stopLine.
        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 200;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = 0;
        armJoint2Motor.maxMotorTorque = 20;
        slideJoint1.motor = armJoint2Motor;

        gameScene.catchControllerSetPressingMode(false);
        waterAudio.Stop();
        waterAudioPlaying = false;
        setWaterParicleEnabled(false);

        if (armAudioPlaying)
        {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override void onDeleteSelf()
    {

    }

    public override void stopLine()
    {
        armJoint3Motor.motorSpeed = 0;
        armJoint3Motor.maxMotorTorque = 100;
        armJoint3.motor = armJoint3Motor;
    }

    public override void onObjectAttached()
    {
        // maxSpeed drops from 500 to 300 while an object is attached, and onObjectDetatched
        // restores it.
        maxSpeed = 300;
    }

    public override void onObjectDetatched()
    {
        maxSpeed = 500;
    }

    void setWaterParicleEnabled(bool enabled)
    {
        // Setting enabled on the EmissionModule changes the particle system itself.
        ParticleSystem.EmissionModule emission = waterParticles.emission;
        emission.enabled = enabled;
    }

    public override void onCatchButtonPressed()
    {
        setWaterParicleEnabled(true);
        if (!waterAudioPlaying)
        {
            waterAudio.Play();
            waterAudioPlaying = true;
        }
    }

    public override void onCatchButtonUp()
    {
        setWaterParicleEnabled(false);
        if (waterAudioPlaying)
        {
            waterAudio.Stop();
            waterAudioPlaying = false;
        }
    }

}
