/*
 * Drives a loader whose arm is one hinge plus two slider joints and whose hook hangs from a
 * distance joint used as a rope. The digital pad turns the hinge with dirY and moves both sliders
 * together with dirX. The up-down control sets a line direction, and FixedUpdate applies it to the
 * rope length every physics step until stopLine or deactivation clears the line flag. Catching,
 * activation, destroyed objects and deletion are passed on to the HookTrigger, which receives the
 * scene and this vehicle in onStart. Carrying an object lowers the arm speed factor from 2 to 1.5.
 */
using UnityEngine;
using TMPro;

public class SelfLoader : BaseLoadableVehicle
{
    public HingeJoint2D armJoint1;
    /// <summary>
    /// Multiplier for all three arm motor speeds: 2 when empty and 1.5 while an object is attached.
    /// It is read only when the pad input next changes.
    /// </summary>
    private float armSpeed = 2f;
    public SliderJoint2D slideJoint1;
    public SliderJoint2D slideJoint2;
    public DistanceJoint2D distanceJoint;

    public HookTrigger hookTrigger;

    public AudioSource armAudioSource;
    public AudioSource lineAudioSource;

    /// <summary>
    /// Working copies of the joints' motor structs. JointMotor2D is a value type, so each edit must
    /// be assigned back to its joint to take effect.
    /// </summary>
    private JointMotor2D armJoint1Motor;
    private JointMotor2D armJoint2Motor;
    private JointMotor2D armJoint3Motor;

    private RopeRenderer rope;

    private float initialRopeDistance;
    private bool armAudioPlaying;
    private bool lineAudioPlaying;

    /// <summary>
    /// Last up-down input: positive shortens the rope, negative lengthens it and zero holds it.
    /// </summary>
    private float lineDir;

    public override void onAwake()
    {
        armJoint1Motor = armJoint1.motor;
        armJoint2Motor = slideJoint1.motor;
        armJoint3Motor = slideJoint2.motor;
    }

    public override void onStart()
    {
        if(!GameManager.getInstance.SETTING_SOUND_ENABLED){
            engineAudioSource.mute = true;
            armAudioSource.mute = true;
            lineAudioSource.mute = true;
        }
        rope = new RopeRenderer(distanceJoint, gameObject, 0f, "black", direction);
        // The rope length at start is the shortest length FixedUpdate will wind the line to.
        initialRopeDistance = distanceJoint.distance;
        hookTrigger.passGameScene(gameScene, this);
    }

    public override void onUpdate()
    {
        rope.updateRope();
    }

    public void FixedUpdate()
    {
        if(lineAudioPlaying){
            // lineAudioPlaying also marks the line as moving. Each physics step the distance
            // changes by 0.01 times -lineDir, but shortening stops once the distance is below the
            // start length. With lineDir 1 and a start length of 3.0, it goes from 3.0 to 2.99 and
            // the next step is skipped, so it can end up to one step short.
            if(!(lineDir > 0 && distanceJoint.distance < initialRopeDistance))
                distanceJoint.distance += 0.01f * -lineDir;
        }
    }

    public override void onDigitalControllerChanged(float dirX, float dirY)
    {
        // Hinge speed is -dirY*10*direction*armSpeed, so dirY 1, direction 1 and armSpeed 2 give
        // -20. Both sliders get dirX*0.2*armSpeed (0.4 at full input), so they move as one.
        armJoint1Motor.motorSpeed = -dirY * 10f * direction * armSpeed;
        armJoint1Motor.maxMotorTorque = 1000;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = dirX * 0.2f * armSpeed;
        armJoint2Motor.maxMotorTorque = 1000;
        slideJoint1.motor = armJoint2Motor;

        armJoint3Motor.motorSpeed = dirX * 0.2f * armSpeed;
        armJoint3Motor.maxMotorTorque = 1000;
        slideJoint2.motor = armJoint3Motor;

        // The flag keeps the arm sound from restarting on every input change. The sound plays
        // while either axis is off zero.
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
        // Any call, even with y at 0, starts the line sound and so lets FixedUpdate run. Only
        // stopLine or deactivation ends it.
        lineDir = y;
        if(!lineAudioPlaying){
            lineAudioSource.Play();
            lineAudioPlaying = true;
        }
    }

    public override int setSpeed()
    {
        return 400;
    }

    public override int setMaxTorque()
    {
        return 100;
    }

    public override int setAcceleration()
    {
        return 300;
    }

    public override void onActivateVehicle()
    {
        gameScene.displayController(true, true, true, true);
        hookTrigger.onActivateVehicle();
    }


    public override void onCatchButtonPressed()
    {
        hookTrigger.onCatchButtonPressed();
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.SELF_LOADER;
    }

    public override void onObjectDestroyed(int explodedObjectID)
    {
        hookTrigger.onObjectDestroyed(explodedObjectID);
    }

    public override string getDriveVehicleString(){
        return GameManager.getInstance.getTextLoader().VEHICLE_SELF_LOADER;
    }

    public override void onDeactivateVehicle(){
        base.onDeactivateVehicle();
        // Stops all three motors and both sounds. Clearing lineAudioPlaying also halts the rope
        // winding in FixedUpdate.
        armJoint1Motor.motorSpeed = 0;
        armJoint1Motor.maxMotorTorque = 1000;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = 0;
        armJoint2Motor.maxMotorTorque = 1000;
        slideJoint1.motor = armJoint2Motor;

        armJoint3Motor.motorSpeed = 0;
        armJoint3Motor.maxMotorTorque = 1000;
        slideJoint2.motor = armJoint3Motor;

        if(armAudioPlaying){
            armAudioSource.Stop();
            armAudioPlaying = false;
        }
        if(lineAudioPlaying){
            lineAudioSource.Stop();
            lineAudioPlaying = false;
        }
    }

    public override void onDeleteSelf(){
        hookTrigger.onVehicleDeleted();
    }

    public override void stopLine()
    {
        if(lineAudioPlaying){
            lineAudioSource.Stop();
            lineAudioPlaying = false;
        }
    }

    public override void onObjectAttached(){
        // This reaches the motors only at the next onDigitalControllerChanged call.
        armSpeed = 1.5f;
    }

    public override void onObjectDetatched(){
        armSpeed = 2f;
    }

     public override string getLoadOnVehicleString()
    {
        return GameManager.getInstance.getTextLoader().LOAD_ON_SELF_LOADER;
    }
}
