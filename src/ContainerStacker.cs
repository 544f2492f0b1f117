/*
 * Container handler with four driven joints: a hinge on the vertical digital axis, a slider on the
 * horizontal axis, and left and right sliders on the up/down control that move in opposite
 * directions. Motor structs are edited and reassigned to their joints, and stopLine and
 * deactivation zero the speeds while keeping the torque limits. A shared flag starts the arm sound
 * on input and stops it when input ends.
 */
using UnityEngine;

public class ContainerStacker : BaseWheeledVehicle {

    public HingeJoint2D armJoint1;
    public HingeJoint2D armJoint2;
    public SliderJoint2D slideJoint1;
    public SliderJoint2D armLeftJoint;
    public SliderJoint2D armRightJoint;
    public AudioSource armAudioSource;
    public Rigidbody2D arm3Body;

    private JointMotor2D armJoint1Motor;
    private JointMotor2D armJoint2Motor;
    private JointMotor2D armLeftMotor;
    private JointMotor2D armRightMotor;

    private bool armAudioPlaying;

    private void FixedUpdate() {
        // Damping torque against the arm body's spin, at 0.1 of its angular velocity, applied each
        // physics step; 50 deg/s gives -5.
        arm3Body.AddTorque(-arm3Body.angularVelocity * 0.1f);
    }

    public override void onAwake() {
        this.armJoint1Motor = armJoint1.motor;
        // The horizontal slider's motor comes from slideJoint1 and is stored in armJoint2Motor.
        // The left and right motors are not read here and start from default struct values, so
        // their speed and torque are set in full on each use.
        this.armJoint2Motor = slideJoint1.motor;
    }

    public override void onStart() {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
        }
    }

    public override void onUpdate() { }

    public override void onDigitalControllerChanged(float dirX, float dirY) {

        armJoint1Motor.motorSpeed = dirY * 10f * direction;
        armJoint1Motor.maxMotorTorque = 1000f;
        armJoint1.motor = armJoint1Motor;

        // Slider speed is 0.6 per unit of input and is not multiplied by direction, while the
        // hinge above runs at 10 times direction.
        this.armJoint2Motor.motorSpeed = dirX * 0.6f;
        this.armJoint2Motor.maxMotorTorque = 100f;
        this.slideJoint1.motor = this.armJoint2Motor;
        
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
        // The two sliders get opposite signs so they move apart or together; y 1 with direction 1
        // gives 0.5 and -0.5.
        this.armLeftMotor.motorSpeed = y * direction * 0.5f;
        this.armLeftMotor.maxMotorTorque = 100f;
        this.armLeftJoint.motor = this.armLeftMotor;

        this.armRightMotor.motorSpeed = -y * direction * 0.5f;
        this.armRightMotor.maxMotorTorque = 100f;
        this.armRightJoint.motor = this.armRightMotor;

        // The sound starts on any up/down input, and stopLine is what stops it.
        if (!armAudioPlaying) {
            armAudioSource.Play();
            armAudioPlaying = true;
        }
    }

    public override void stopLine() {
        this.armLeftMotor.motorSpeed = 0;
        this.armLeftMotor.maxMotorTorque = 100f;
        this.armLeftJoint.motor = this.armLeftMotor;

        this.armRightMotor.motorSpeed = 0;
        this.armRightMotor.maxMotorTorque = 100f;
        this.armRightJoint.motor = this.armRightMotor;

        if (armAudioPlaying) {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }

    public override int setSpeed() {
        return 200;
    }

    public override int setMaxTorque() {
        return 10;
    }

    public override int setAcceleration() {
        return 300;
    }

    override public void onActivateVehicle()
    {
        gameScene.displayController(true, true, true, false);
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.CONTAINER_STACKER;
    }

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_CONTAINER_STACKER;
    }

    public override void onDeactivateVehicle() {
        base.onDeactivateVehicle();
        this.armJoint1Motor.motorSpeed = 0;
        this.armJoint1Motor.maxMotorTorque = 1000f;
        this.armJoint1.motor = this.armJoint1Motor;

        this.armJoint2Motor.motorSpeed = 0;
        this.armJoint2Motor.maxMotorTorque = 100f;
        this.slideJoint1.motor = this.armJoint2Motor;

        this.armLeftMotor.motorSpeed = 0;
        this.armLeftMotor.maxMotorTorque = 100f;
        this.armLeftJoint.motor = this.armLeftMotor;

        this.armRightMotor.motorSpeed = 0;
        this.armRightMotor.maxMotorTorque = 100f;
        this.armRightJoint.motor = this.armRightMotor;

        if (armAudioPlaying) {
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }
}
