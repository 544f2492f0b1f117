/*
 * Loadable vehicle whose hinged arm is driven by the up/down control. Awake copies the hinge's
 * motor into armJoint1Motor; JointMotor2D is a struct, so each change must be written back to
 * armJoint1.motor. The up/down handler runs the motor and starts the arm sound once. stopLine and
 * deactivation halt both, and the set methods supply fixed drive values.
 */
using UnityEngine;

public class Tipper : BaseLoadableVehicle {

    public HingeJoint2D armJoint1;
    public AudioSource armAudioSource;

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
    }

    public override void onUpdate() { }

    public override void onDigitalControllerChanged(float dirX, float dirY) {

    }

    public override void onUpDownControllerChanged(float y) {
        // Speed scales with both input and facing: y 1 with direction -1 gives -15.
        armJoint1Motor.motorSpeed = y * 15 * direction;
        armJoint1Motor.maxMotorTorque = 100;

        armJoint1.motor = armJoint1Motor;

        // armAudioPlaying stops repeated control calls from restarting the clip each time.
        if(!armAudioPlaying) {

            armAudioSource.Play();
            armAudioPlaying = true;
        }
    }

    public override void stopLine() {

        // Speed 0 with torque kept at 100 makes the motor hold the arm where it stopped instead of
        // letting it swing.
        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 100;

        armJoint1.motor = armJoint1Motor;

        if(armAudioPlaying) {

            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override int setSpeed() {
        return 450;
    }

    public override int setMaxTorque() {
        return 100;
    }

    public override int setAcceleration() {
        return 300;
    }

    public override void onActivateVehicle() {
        gameScene.displayController(false, true, true, false);
    }

    public override VehicleType getVehicleType() {
        return VehicleType.TIPPER;
    }

    public override string getDriveVehicleString() {
        return GameManager.getInstance.getTextLoader().VEHICLE_TIPPER;
    }

    public override void onDeactivateVehicle() {
        // Base deactivation runs first; then the arm is halted and its sound stopped, as in
        // stopLine.
        base.onDeactivateVehicle();
        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 100;

        armJoint1.motor = armJoint1Motor;

        if(armAudioPlaying) {

            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override string getLoadOnVehicleString() {
        return GameManager.getInstance.getTextLoader().LOAD_ON_TIPPER;
    }
}
