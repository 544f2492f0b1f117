/*
 * Truck with a tipping arm on the up/down control and a hook worked by the catch button. The hook
 * gets the scene and this vehicle in onStart. The vehicle then forwards catch presses, destroyed
 * object IDs and its own deletion to the hook.
 */
using UnityEngine;

public class ContainerTruck : BaseWheeledVehicle {

    public HingeJoint2D armJoint1;
    public AudioSource armAudioSource;
    public HookTrigger hookTrigger;

    private JointMotor2D armJoint1Motor;
    private bool armAudioPlaying;

    public override void onAwake() {
        this.armJoint1Motor = armJoint1.motor;
    }

    public override void onStart() {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
        }
        hookTrigger.passGameScene(gameScene, this);
        // Runs after passGameScene, and the hook's connected-collision setting starts off.
        hookTrigger.setCollideConnected(false);
    }

    public override void onUpdate() { }

    public override void onDigitalControllerChanged(float dirX, float dirY) { }

    public override void onUpDownControllerChanged(float y) {

        // Hinge speed is 16 per unit of input with direction applied, so y -1 and direction 1
        // gives -16, under a 100 torque limit. The edited struct must be assigned back to take
        // effect.
        armJoint1Motor.motorSpeed = (y * 16f) * direction;
        armJoint1Motor.maxMotorTorque = 100f;
        armJoint1.motor = armJoint1Motor;

        if (!armAudioPlaying) {
            
            armAudioSource.Play();
            armAudioPlaying = true;
        }
    }

    public override void stopLine() {
        // Zeroes the hinge speed but keeps its torque limit, so the motor resists the arm moving.
        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 100f;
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
        return 500;
    }

    public override int setAcceleration() {
        return 300;
    }

    override public void onActivateVehicle()
    {
        gameScene.displayController(false, true, true, true);
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.CONTAINER_TRUCK;
    }

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_CONTAINER_TRUCK;
    }

    public override void onDeactivateVehicle() {
        base.onDeactivateVehicle();
        this.armJoint1Motor.motorSpeed = 0;
        this.armJoint1Motor.maxMotorTorque = 100f;
        this.armJoint1.motor = this.armJoint1Motor;
        if (armAudioPlaying) {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override void onCatchButtonPressed() {
        this.hookTrigger.onCatchButtonPressed();
    }

    public override void onObjectDestroyed(int explodedObjectID)
    {
        // Forwards the exploded object's ID unchanged to the hook.
        hookTrigger.onObjectDestroyed(explodedObjectID);
    }

    override public void onDeleteSelf() {
        this.hookTrigger.onVehicleDeleted();
    }

}
