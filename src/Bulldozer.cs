/*
 * Wheeled vehicle with one motorised arm hinge, driven by the vertical axis of the digital
 * controller and reset to rest on deactivation. The arm sound plays while any digital input is
 * non-zero and stops when both axes return to zero.
 */
using UnityEngine;

public class Bulldozer : BaseWheeledVehicle {

    public HingeJoint2D armJoint1;
    public AudioSource armAudioSource;

    private JointMotor2D armJoint1Motor;
    private bool armAudioPlaying = false;

    public override void onAwake() {
        this.armJoint1Motor = armJoint1.motor;
    }

    public override void onStart() {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
        }
    }

    public override void onUpdate() { }

    public override void onDigitalControllerChanged(float dirX, float dirY) {

        
        // The motor copy is edited and then assigned back, since JointMotor2D is a struct.
        // Multiplying by direction flips the arm's turning sense with it, so dirY 1 with direction
        // -1 gives -40.
        armJoint1Motor.motorSpeed = (dirY * 40f) * direction;
        armJoint1Motor.maxMotorTorque = 20f;
        armJoint1.motor = armJoint1Motor;

        if (dirX == 0 && dirY == 0) {
            if (armAudioPlaying) {
                armAudioSource.Stop();
                armAudioPlaying = false;
            }
        }
        else {
            if (!armAudioPlaying) {

                armAudioSource.Play();
                armAudioPlaying = true;
            }
        }
            
    }

    public override void onUpDownControllerChanged(float y) { }

    public override int setSpeed() {
        return 150;
    }

    public override int setMaxTorque() {
        return 200;
    }

    public override int setAcceleration() {
        return 300;
    }

    override public void onActivateVehicle()
    {
        gameScene.displayController(true, false, true, false);
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.SKID_LOADER;
    }

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_BULLDOZER;
    }

    public override void onDeactivateVehicle() {
        base.onDeactivateVehicle();
        // Stops the arm and silences its sound so nothing keeps moving after the vehicle is left.
        this.armJoint1Motor.motorSpeed = 0;
        this.armJoint1Motor.maxMotorTorque = 20f;
        this.armJoint1.motor = this.armJoint1Motor;
        if (armAudioPlaying) {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }    
    }
}
