/*
 * Wheeled crane with a swinging hinged arm and a wrecking rope. The digital control turns the arm
 * motor, written back into the hinge because JointMotor2D is a struct, and changes the rope length
 * on the distance joint in the same call. onStart builds the RopeRenderer that onUpdate redraws.
 * The arm sound follows horizontal input only, and deactivation zeroes the motor and stops the
 * sound.
 */
using UnityEngine;

public class WreckingCrane : BaseWheeledVehicle {

    public HingeJoint2D armJoint1;
    public DistanceJoint2D distanceJoint;
    public AudioSource armAudioSource;

    private JointMotor2D armJoint1Motor;
    private RopeRenderer rope;

    /// <summary>
    /// Shortest rope length allowed while raising.
    /// </summary>
    private float initialRopeDistance = 0.5f;

    private bool armAudioPlaying;

    public override void onAwake() {
        
        armJoint1Motor = armJoint1.motor;
    }

    public override void onStart() {

        if(!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
        }

        // rope is null until this runs, and onUpdate uses it on every call.
        rope = new RopeRenderer(distanceJoint, gameObject, -60.0f, "black", direction);
    }

    public override void onUpdate() {

        rope.updateRope();
    }

    public override void onDigitalControllerChanged(float dirX, float dirY) {

        // dirX 1 gives speed -20; unlike the other vehicles, facing direction is not applied.
        armJoint1Motor.motorSpeed = -dirX * 20;
        armJoint1Motor.maxMotorTorque = 1000;

        armJoint1.motor = armJoint1Motor;

        // At minimum rope length while raising, the rope is left as it is.
        // Rope changes once per controller call, not per physics step as on the tower crane.
        if (!(dirY == 1 && distanceJoint.distance <= initialRopeDistance)) distanceJoint.distance += 0.0105f * (-dirY);

        // Vertical input alone changes the rope without playing the arm sound. For example, dirY
        // -1 adds 0.0105 per call.
        if (dirX == 0) {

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

    }

    public override int setSpeed() {
        return 200;
    }

    public override int setMaxTorque() {
        return 300;
    }

    public override int setAcceleration() {
        return 300;
    }

    public override void onActivateVehicle() {
        gameScene.displayController(true, false, true, false);
    }

    public override VehicleType getVehicleType() {
        return VehicleType.WRECKING_CRANE;
    }

    public override string getDriveVehicleString() {
        return GameManager.getInstance.getTextLoader().VEHICLE_WRECKING_CRANE;
    }

    public override void onDeactivateVehicle() {
        base.onDeactivateVehicle();
        armJoint1Motor.motorSpeed = 0;
        // The arm is halted with torque 200, below the 1000 used while driving.
        armJoint1Motor.maxMotorTorque = 200;
        armJoint1.motor = armJoint1Motor;

        if (armAudioPlaying) {

            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }
}
