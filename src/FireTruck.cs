/*
 * Fire truck vehicle whose up/down control turns an arm hinge and whose catch button sprays water.
 * Controller input sets the hinge motor, and stopLine halts it. Pressing the catch button turns on
 * water particle emission and starts the water sound. Releasing the button, or deactivating the
 * vehicle, turns both off again. The waterAudioPlaying flag tracks whether the sound is running,
 * so it is neither restarted nor stopped twice.
 */
using UnityEngine;

public class FireTruck : BaseWheeledVehicle
{
    public HingeJoint2D armJoint1;

    public ParticleSystem waterParticles;
    public AudioSource waterAudio;
    
    private JointMotor2D armJoint1Motor;
    private bool waterAudioPlaying;

    public override void onAwake()
    {
        // JointMotor2D is a struct, so this is a copy. Changes reach the hinge only when it is
        // assigned back to armJoint1.motor.
        this.armJoint1Motor = armJoint1.motor;
        this.setWaterParicleEnabled(false);
    }

    public override void onStart()
    {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED)
        {
            this.engineAudioSource.mute = true;
            this.waterAudio.mute = true;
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
        // For example, y = 1 with direction -1 gives a speed of -120, so the arm turns the same
        // way relative to where the truck faces.
        this.armJoint1Motor.motorSpeed = y * 120.0f * direction;
        this.armJoint1Motor.maxMotorTorque = 10;

        this.armJoint1.motor = this.armJoint1Motor;
    }

    public override void stopLine()
    {
        this.armJoint1Motor.motorSpeed = 0.0f;
        // When stopped, a torque of 100 holds the arm in place more firmly than the 10 used while
        // moving.
        this.armJoint1Motor.maxMotorTorque = 100;

        this.armJoint1.motor = this.armJoint1Motor;
    }

    public override int setSpeed()
    {
        return 600;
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
        this.gameScene.displayController(false, true, true, true);
        this.gameScene.catchControllerSetPressingMode(true);
    }

    public override void onDeactivateVehicle()
    {
        base.onDeactivateVehicle();
        this.gameScene.catchControllerSetPressingMode(false);
        this.waterAudio.Stop();
        this.waterAudioPlaying = false;
        this.setWaterParicleEnabled(false);
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.FIRE_TRUCK;
    }

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_FIRE_TRUCK;
    }

    private void setWaterParicleEnabled(bool enabled)
    {
        // EmissionModule is a handle on the particle system, so setting enabled on this local
        // value changes the system itself.
        ParticleSystem.EmissionModule em = waterParticles.emission;
        em.enabled = enabled;
    }

    public override void onCatchButtonPressed()
    {
        this.setWaterParicleEnabled(true);
        // The press callback can fire repeatedly while the button is held, so the flag keeps the
        // clip from restarting.
        if (!this.waterAudioPlaying) {
            this.waterAudio.Play();
            this.waterAudioPlaying = true;
        }
    }

    public override void onCatchButtonUp()
    {
        this.setWaterParicleEnabled(false);
        if (this.waterAudioPlaying)
        {
            this.waterAudio.Stop();
            this.waterAudioPlaying = false;
        }        
    }
}
