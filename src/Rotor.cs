/*
 * Drives a hinge motor whose direction flips on both button activation and deactivation, and whose
 * speed can also be set directly.
 */
using UnityEngine;

public class Rotor : BaseActivatedFeature
{
    public HingeJoint2D rotorJoint;
    JointMotor2D rotorMotor;

    // Use this for initialization
    void Awake()
    {
        // JointMotor2D is a struct, so this is a copy; every change is written back to
        // rotorJoint.motor.
        rotorMotor = rotorJoint.motor;
    }

    public override void onButtonActivated()
    {
        alterRotationDirection();
    }

    public override void onButtonDeactivated()
    {
        alterRotationDirection();
    }

    void alterRotationDirection()
    {
        rotorMotor.motorSpeed *= -1;
        rotorJoint.motor = rotorMotor;
    }

    public void setRotorSpeed(float speed)
    {
        rotorMotor.motorSpeed = speed;
        rotorJoint.motor = rotorMotor;
    }
}
