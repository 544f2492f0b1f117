/*
 * Turns directional input into joint motors. Vertical input drives the slider at half speed with
 * torque 100, and horizontal input turns the hinge, reversed, at 160 per unit with torque 5.
 */
using UnityEngine;

public class LightingTruck : MonoBehaviour
{
    public SliderJoint2D armJoint1;
    public HingeJoint2D armJoint2;
    JointMotor2D armJoint1Motor;
    JointMotor2D armJoint2Motor;

    void Start()
    {

    }

    void Update()
    {

    }

    public void onDigitalControllerChanged(float dirX, float dirY)
    {
        armJoint1Motor.motorSpeed = dirY * 0.5f;
        armJoint1Motor.maxMotorTorque = 100;
        armJoint1.motor = armJoint1Motor;

        armJoint2Motor.motorSpeed = -dirX * 160;
        armJoint2Motor.maxMotorTorque = 5;
        armJoint2.motor = armJoint2Motor;
    }
}
