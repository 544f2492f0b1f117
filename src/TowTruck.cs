/*
 * Wheeled tow vehicle with a motorised hinge arm and a rope hook. onStart builds a RopeRenderer
 * for the distance joint and hands the game scene and this vehicle to hookTrigger. After that,
 * catch presses, destroyed-object notices, activation and deletion are forwarded to the hook. The
 * up/down control drives the arm motor, which is written back into the joint each time, and
 * stopLine and deactivation halt the arm and its sound.
 */
using UnityEngine;

public class TowTruck : BaseWheeledVehicle {

    public HingeJoint2D armJoint1;
    public DistanceJoint2D distanceJoint;
    public HookTrigger hookTrigger;
    public AudioSource armAudioSource;

    private JointMotor2D armJoint1Motor;
    private RopeRenderer rope;
    private bool armAudioPlaying;

    public override void onAwake() {

        armJoint1Motor = armJoint1.motor;
    }

    public override void onStart() {

        if(!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
        }

        // rope stays null until this runs, and onUpdate uses it on every call.
        rope = new RopeRenderer(distanceJoint, gameObject, 20.0f, "black", direction);
        hookTrigger.passGameScene(gameScene, this);
    }

    public override void onUpdate() {

        rope.updateRope();
    }

    public override void onDigitalControllerChanged(float dirX, float dirY) {

    }

    public override void onUpDownControllerChanged(float y) {

        // The sign is the reverse of the tipper's: y 1 with direction 1 gives -10.
        armJoint1Motor.motorSpeed = -y * 10 * direction;
        armJoint1Motor.maxMotorTorque = 100;

        armJoint1.motor = armJoint1Motor;

        if (!armAudioPlaying) {

            armAudioSource.Play();
            armAudioPlaying = true;
        }
    }

    /// <summary>
    /// Zero speed with 100 torque holds the arm in place. The flag means the clip is stopped only
    /// if it was playing.
    /// </summary>
    public override void stopLine() {

        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 100;

        armJoint1.motor = armJoint1Motor;

        if (armAudioPlaying) {

            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override int setSpeed() {
        return 400;
    }

    public override int setMaxTorque() {
        return 10;
    }

    public override int setAcceleration() {
        return 1000;
    }

    public override void onActivateVehicle() {
        gameScene.displayController(false, true, true, true);
        hookTrigger.onActivateVehicle();
    }

    public override void onCatchButtonPressed() {
        hookTrigger.onCatchButtonPressed();
    }

    public override VehicleType getVehicleType() {
        return VehicleType.TOW_TRUCK;
    }

    public override void onObjectDestroyed(int explodedObjectID) {
        hookTrigger.onObjectDestroyed(explodedObjectID);
    }

    public override string getDriveVehicleString() {
        return GameManager.getInstance.getTextLoader().VEHICLE_TOW_TRUCK;
    }

    public override void onDeactivateVehicle() {
        base.onDeactivateVehicle();
        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 100;

        armJoint1.motor = armJoint1Motor;

        if (armAudioPlaying) {

            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override void onDeleteSelf() {
        hookTrigger.onVehicleDeleted();
    }
}
