/*
 * Stationary crane whose trolley slides sideways and whose hook rope lengthens or shortens. The
 * digital control sets the slider motor at once and stores dirY. FixedUpdate then applies that
 * stored dirY to the distance joint on each physics step, until deactivation zeroes it. hookSpeed
 * scales both motions and drops from 1.5 to 1.0 while an object is attached. The driving overrides
 * are empty; hookTrigger gets the scene with no vehicle, and catch, destroy and delete events are
 * forwarded to it.
 */
using UnityEngine;

public class TowerCrane : BaseVehicle {

    public SliderJoint2D slideJoint1;
    public DistanceJoint2D distanceJoint;
    public HookTrigger hookTrigger;
    public AudioSource armAudioSource;

    private JointMotor2D armJoint1Motor;
    private RopeRenderer rope;

    /// <summary>
    /// Shortest rope length; raising stops once the distance is at or below this value.
    /// </summary>
    private float initialRopeDistance = 0.5f;
    private float hookSpeed = 1.5f;

    private bool armAudioPlaying;

    private float dirY;

    public override void onAwake() {

        armJoint1Motor = slideJoint1.motor;
    }

    public override void onStart() {

        if(!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            
            armAudioSource.mute = true;
        }

        rope = new RopeRenderer(distanceJoint, gameObject, 0.0f, "black", direction);
        hookTrigger.passGameScene(gameScene, null);
        // The hooked body is never put to sleep, so it keeps being simulated while the rope length
        // changes under it.
        distanceJoint.GetComponent<Rigidbody2D>().sleepMode = RigidbodySleepMode2D.NeverSleep;
    }

    public override void onUpdate() {

        rope.updateRope();
    }

    public override void onDigitalControllerChanged(float dirX, float dirY) {

        // With a free hook, dirX 1 gives 0.8 * 1.5 = 1.2; with a load it gives 0.8.
        armJoint1Motor.motorSpeed = dirX * 0.8f * hookSpeed;
        armJoint1Motor.maxMotorTorque = 5;

        slideJoint1.motor = armJoint1Motor;

        // The sound runs while either axis is non-zero, so lifting alone also plays it.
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

        this.dirY = dirY;
    }

    public void FixedUpdate () {

        // Only a dirY of exactly 1 counts as raising. For example, at 0.51 with hookSpeed 1.5, one
        // step brings the distance to 0.49425, and the next step returns early.
        if (dirY == 1 && distanceJoint.distance <= initialRopeDistance) return;
        // dirY -1 lengthens the rope by 0.01575 per step when the hook is free and by 0.0105 when
        // it is loaded.
        distanceJoint.distance += 0.0105f * (-dirY) * hookSpeed;
    }

    public override void onUpDownControllerChanged(float y) {
    }

    public override void onActivateVehicle() {
        gameScene.displayController(true, false, false, true);
        hookTrigger.onActivateVehicle();
    }

    public override void accelerate(float direction) { }

    public override void stop() { }

    public override void onCatchButtonPressed() {
        hookTrigger.onCatchButtonPressed();
    }

    public override VehicleType getVehicleType() {
        return VehicleType.TOWER_CRANE;
    }

    public override void onObjectDestroyed(int explodedObjectID) {
        hookTrigger.onObjectDestroyed(explodedObjectID);
    }

    public override string getDriveVehicleString() {
        return GameManager.getInstance.getTextLoader().VEHICLE_TOWER_CRANE;
    }

    public override void onDeactivateVehicle() {
        base.onDeactivateVehicle();
        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 5;
        slideJoint1.motor = armJoint1Motor;
        // Clearing dirY stops FixedUpdate from changing the rope after the crane is left.
        dirY = 0;

        if (armAudioPlaying) {

            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override void onDeleteSelf() {
        hookTrigger.onVehicleDeleted();
    }

    public override void onObjectAttached() {
        hookSpeed = 1.0f;
    }

    public override void onObjectDetatched() {
        hookSpeed = 1.5f;
    }
}
