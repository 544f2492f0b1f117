/*
 * Drives a wheeled loader whose arm uses two hinge motors, both fed by the digital pad and set
 * back to stopped when the vehicle is deactivated. dirY turns the first hinge at dirY*40 times the
 * direction value, so dirY 1 with direction -1 gives -40. dirX turns the second hinge at -dirX*40,
 * and both run at torque 20. The arm sound plays while the pad is deflected, and a flag stops it
 * from restarting. The up-down control does nothing here, and activation shows the controller set
 * (true, false, true, false).
 */
using UnityEngine;
using TMPro;

public class SkidLoader : BaseWheeledVehicle
{
    public HingeJoint2D armJoint1;
    public HingeJoint2D armJoint2;

    public AudioSource armAudioSource;

    /// <summary>
    /// Copies of the motor structs; changes apply only when assigned back to the joint.
    /// </summary>
    private JointMotor2D armJoint1Motor;
    private JointMotor2D armJoint2Motor;
    private bool armAudioPlaying;

    public override void onAwake()
    {
        armJoint1Motor = armJoint1.motor;
        armJoint2Motor = armJoint2.motor;
    }

    public override void onStart()
    {
        if(!GameManager.getInstance.SETTING_SOUND_ENABLED){
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
        }
    }

    public override void onUpdate()
    {
        
    }

    public override void onDigitalControllerChanged(float dirX, float dirY)
    {
        armJoint1Motor.motorSpeed = dirY * 40f * direction;
        armJoint1Motor.maxMotorTorque = 20;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = -dirX * 40f;
        armJoint2Motor.maxMotorTorque = 20;
        armJoint2.motor = armJoint2Motor;

        if(dirX == 0 && dirY == 0){
            if(armAudioPlaying){
                armAudioSource.Stop();
                armAudioPlaying = false;
            }
        }else if(!armAudioPlaying){
            armAudioSource.Play();
            armAudioPlaying = true;
        }
    }

    public override void onUpDownControllerChanged(float y)
    {
        
    }

    public override int setSpeed()
    {
        return 300;
    }

    public override int setMaxTorque()
    {
        return 20;
    }

    public override int setAcceleration()
    {
        return 300;
    }

    public override void onActivateVehicle()
    {
        gameScene.displayController(true, false, true, false);
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.SKID_LOADER;
    }

    public override string getDriveVehicleString(){
        return GameManager.getInstance.getTextLoader().VEHICLE_SKID_LOADER;
    }

    public override void onDeactivateVehicle(){
        // Stops both arm motors and the arm sound after the base deactivation.
        base.onDeactivateVehicle();
        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 20;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = 0;
        armJoint2Motor.maxMotorTorque = 20;
        armJoint2.motor = armJoint2Motor;

        if(armAudioPlaying){
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
    }
}
