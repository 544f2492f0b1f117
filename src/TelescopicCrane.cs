/*
 * A telescopic crane vehicle whose arm moves on one hinge motor and two slider motors. A
 * DistanceJoint2D acts as the hoist line, drawn by a RopeRenderer, and a HookTrigger catches
 * objects. onStart builds the rope, records the joint's starting distance and gives the scene and
 * this vehicle to the hook. onUpDownControllerChanged stores lineDir and sets the line-sound flag;
 * FixedUpdate changes the line length while that flag is set, and stopLine clears it. Activation,
 * catch, object-destroyed and deletion calls are passed on to the HookTrigger.
 */
using UnityEngine;

public class TelescopicCrane : BaseWheeledVehicle {
    public HingeJoint2D armJoint1;
    public SliderJoint2D slideJoint1;
    public SliderJoint2D slideJoint2;
    public DistanceJoint2D distanceJoint;
    public HookTrigger hookTrigger;

    public AudioSource armAudioSource;
    public AudioSource lineAudioSource;

    private JointMotor2D armJoint1Motor;
    private JointMotor2D armJoint2Motor;
    private JointMotor2D armJoint3Motor;

    private RopeRenderer rope;
    private float initialRopeDistance;

    private bool armAudioPlaying;
    private bool lineAudioPlaying;
    private float lineDir;

    public override void onAwake() {
        armJoint1Motor = armJoint1.motor;
        armJoint2Motor = slideJoint1.motor;
        armJoint3Motor = slideJoint2.motor;
    }

    public override void onStart() {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
            lineAudioSource.mute = true;
        }

        rope = new RopeRenderer(distanceJoint, gameObject, 0, "black", direction);
        // initialRopeDistance is the lower limit for shortening the line in FixedUpdate.
        initialRopeDistance = distanceJoint.distance;
        hookTrigger.passGameScene(gameScene, this);
    }

    public override void onUpdate() {
        rope.updateRope();
    }

    /// <summary>
    /// Running in FixedUpdate ties the line's rate of change to the physics step rather than to
    /// frame rate.
    /// </summary>
    public void FixedUpdate() {
        if (lineAudioPlaying) {
            // A positive lineDir shortens the line by 0.01 * lineDir per step, but only while the
            // distance is at least initialRopeDistance, so it can end up to one step below it. A
            // negative lineDir lengthens it with no limit here; for example, y = -1 adds 0.01 per
            // step.
            if (!(lineDir > 0 && distanceJoint.distance < initialRopeDistance)) {
                distanceJoint.distance += 0.01f * -lineDir;
            }
        }
    }

    public override void onDigitalControllerChanged(float dirX, float dirY) {
        armJoint1Motor.motorSpeed = dirY * 8 * direction;
        armJoint1Motor.maxMotorTorque = 200;
        armJoint1.motor = armJoint1Motor;

        // Both sliders get the same speed so they move together. Unlike the hinge, they are not
        // scaled by direction.
        armJoint2Motor.motorSpeed = dirX * 0.4f;
        armJoint2Motor.maxMotorTorque = 20;
        slideJoint1.motor = armJoint2Motor;

        armJoint3Motor.motorSpeed = dirX * 0.4f;
        armJoint3Motor.maxMotorTorque = 20;
        slideJoint2.motor = armJoint3Motor;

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
        // With y = 0, FixedUpdate still runs but changes the distance by 0.01 * -0, so the line
        // holds while its sound keeps playing until stopLine.
        lineDir = y;

        if (!lineAudioPlaying) {
            lineAudioSource.Play();
            lineAudioPlaying = true;
        }
    }

    public override int setSpeed() {
        return 500;
    }

    public override int setMaxTorque() {
        return 100;
    }

    public override int setAcceleration() {
        return 300;
    }

    public override void onActivateVehicle() {
        gameScene.displayController(true, true, true, true);
        hookTrigger.onActivateVehicle();
    }

    public override void onCatchButtonPressed() {
        hookTrigger.onCatchButtonPressed();
    }

    public override VehicleType getVehicleType() {
        return VehicleType.TELE_CRANE;
    }

    public override void onObjectDestroyed(int explodedObjectID) {
        hookTrigger.onObjectDestroyed(explodedObjectID);
    }

    public override string getDriveVehicleString() {
        return GameManager.getInstance.getTextLoader().VEHICLE_TELE_CRANE;
    }

    public override void onDeactivateVehicle() {
        // Braking the arm motors leaves the line's distance unchanged. Clearing lineAudioPlaying
        // below also stops FixedUpdate from moving the line.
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

        if (armAudioPlaying) {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }

        if (lineAudioPlaying) {
            lineAudioSource.Stop();
            lineAudioPlaying = false;
        }
    }

    public override void onDeleteSelf() {
        hookTrigger.onVehicleDeleted();
    }

    public override void stopLine() {
        if (lineAudioPlaying) {
            lineAudioSource.Stop();
            lineAudioPlaying = false;
        }
    }

    public override void onObjectAttached() {
        // While an object is attached, maxSpeed drops from 500, the value setSpeed returns, to
        // 300; onObjectDetatched restores 500.
        maxSpeed = 300;
    }

    public override void onObjectDetatched() {
        maxSpeed = 500;
    }
}
