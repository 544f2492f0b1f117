/*
 * A telescopic forklift vehicle that maps controller input to the motors of two hinge joints and
 * two slider joints, and plays an arm sound while arm input is active. JointMotor2D is a struct,
 * so each handler edits a stored copy and writes it back to the joint's motor property.
 * onDigitalControllerChanged drives armJoint1 from dirY and both sliders from dirX.
 * onUpDownControllerChanged drives armJoint2. stopLine and onDeactivateVehicle set speeds to zero
 * and stop the sound.
 */
using UnityEngine;

public class TeleForklift : BaseWheeledVehicle {
    public HingeJoint2D armJoint1;
    public HingeJoint2D armJoint2;
    public SliderJoint2D slideJoint1;
    public SliderJoint2D slideJoint2;

    public AudioSource armAudioSource;

    private JointMotor2D armJoint1Motor;
    private JointMotor2D armJoint2Motor;
    private JointMotor2D armJoint3Motor;
    private JointMotor2D armJoint4Motor;

    private bool armAudioPlaying;

    public override void onAwake() {
        armJoint1Motor = armJoint1.motor;
        armJoint1Motor = armJoint2.motor;
        armJoint3Motor = slideJoint1.motor;
        armJoint4Motor = slideJoint2.motor;
    }

    public override void onStart() {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
        }
    }

    public override void onUpdate() { }

    public override void onDigitalControllerChanged(float dirX, float dirY) {
        // direction scales the hinge speed; the slider speeds below are not multiplied by it.
        armJoint1Motor.motorSpeed = dirY * 8 * direction;
        armJoint1Motor.maxMotorTorque = 1000;
        armJoint1.motor = armJoint1Motor;

        armJoint3Motor.motorSpeed = dirX * 0.2f;
        armJoint3Motor.maxMotorTorque = 100;
        slideJoint1.motor = armJoint3Motor;

        armJoint4Motor.motorSpeed = dirX * 0.2f;
        armJoint4Motor.maxMotorTorque = 100;
        slideJoint2.motor = armJoint4Motor;

        // Only an input of exactly zero on both axes stops the arm sound. armAudioPlaying keeps
        // Play and Stop from being called again while input repeats.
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

    public override void onUpDownControllerChanged(float y) {
        armJoint2Motor.motorSpeed = y * 16 * direction;
        armJoint2Motor.maxMotorTorque = 100;
        armJoint2.motor = armJoint2Motor;

        // This starts the arm sound for any y, including 0; only stopLine or deactivation stops
        // it.
        if (!armAudioPlaying) {
            armAudioSource.Play();
            armAudioPlaying = true;
        }
    }

    public override void stopLine() {
        armJoint2Motor.motorSpeed = 0;
        armJoint2Motor.maxMotorTorque = 100;
        armJoint2.motor = armJoint2Motor;

        if (armAudioPlaying) {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    /// <summary>
    /// setSpeed, setMaxTorque and setAcceleration return fixed tuning values of 150, 100 and 300.
    /// </summary>
    public override int setSpeed() {
        return 150;
    }

    public override int setMaxTorque() {
        return 100;
    }

    public override int setAcceleration() {
        return 300;
    }

    public override void onActivateVehicle() {
        // Passes four flags to the scene. The fourth is false here, while TelescopicCrane passes
        // true.
        gameScene.displayController(true, true, true, false);
    }

    public override VehicleType getVehicleType() {
        return VehicleType.TELE_FORKLIFT;
    }

    public override string getDriveVehicleString() {
        return GameManager.getInstance.getTextLoader().VEHICLE_TELE_FORKLIFT;
    }

    public override void onDeactivateVehicle() {
        // The base deactivation runs first. Zero speed with a non-zero max torque makes each motor
        // brake its joint up to that torque instead of driving it.
        base.onDeactivateVehicle();

        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 200;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = 0;
        armJoint2Motor.maxMotorTorque = 20;
        slideJoint1.motor = armJoint2Motor;

        armJoint3Motor.motorSpeed = 0;
        armJoint3Motor.maxMotorTorque = 20;
        slideJoint2.motor = armJoint3Motor;

        armJoint4Motor.motorSpeed = 0;
        armJoint4Motor.maxMotorTorque = 100;
        slideJoint2.motor = armJoint4Motor;

        if (armAudioPlaying) {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }
}
