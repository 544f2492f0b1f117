/*
 * Loadable truck with a motorised hinge arm and a hook trigger. Awake copies the arm hinge's motor
 * struct. The up/down control sets its speed, writes it back and starts the arm sound once;
 * stopLine and deactivation set the speed to zero and stop the sound. onStart gives the hook the
 * game scene and this truck, and catch presses, destroyed-object notices and deletion are then
 * forwarded to it.
 */
using UnityEngine;

public class TrashTruck : BaseLoadableVehicle {

    public HingeJoint2D armJoint1;
    public AudioSource armAudioSource;
    public HookTrigger hookTrigger;

    private JointMotor2D armJoint1Motor;

    private bool armAudioPlaying;

    public override void onAwake() {

        armJoint1Motor = armJoint1.motor;
    }

    public override void onStart() {

        if(!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
        }

        hookTrigger.passGameScene(gameScene, this);
    }

    public override void onUpdate() { }

    public override void onDigitalControllerChanged(float dirX, float dirY) { }

    public override void onUpDownControllerChanged(float y) {
        // The arm turns faster than the tipper's and in the opposite sense: y 1 with direction 1
        // gives -60.
        armJoint1Motor.motorSpeed = y * -60 * direction;
        armJoint1Motor.maxMotorTorque = 100;

        armJoint1.motor = armJoint1Motor;

        if (!armAudioPlaying) {

            armAudioSource.Play();
            armAudioPlaying = true;
        }
    }

    public override void stopLine() {

        armJoint1Motor.motorSpeed = 0;
        // Keeping torque 100 at zero speed lets the motor hold the arm in place.
        armJoint1Motor.maxMotorTorque = 100;

        armJoint1.motor = armJoint1Motor;

        if (armAudioPlaying) {

            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override int setSpeed() {
        return 500;
    }

    public override int setMaxTorque() {
        return 100;
    }

    public override int setAcceleration() {
        return 500;
    }

    public override void onActivateVehicle() {
        gameScene.displayController(false, true, true, true);
    }

    public override VehicleType getVehicleType() {
        return VehicleType.TRASH_TRUCK;
    }

    public override string getDriveVehicleString() {
        return GameManager.getInstance.getTextLoader().VEHICLE_TRASH_TRUCK;
    }

    public override void onDeactivateVehicle() {
        // The base runs first; then the arm is halted as in stopLine.
        base.onDeactivateVehicle();
        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 100;

        armJoint1.motor = armJoint1Motor;

        if (armAudioPlaying) {

            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override void onCatchButtonPressed() {

        hookTrigger.onCatchButtonPressed();
    }

    public override void onObjectDestroyed(int explodedObjectID) {
        hookTrigger.onObjectDestroyed(explodedObjectID);
    }

    public override void onDeleteSelf() {
        hookTrigger.onVehicleDeleted();
    }

    public override string getLoadOnVehicleString() {
        return GameManager.getInstance.getTextLoader().LOAD_ON_TRASH_TRUCK;
    }
}
