/*
 * Drives a helicopter vehicle from controller input stored by the callbacks and applied as physics
 * in FixedUpdate. Horizontal input tilts the body and bends the engine pitch, and any input pushes
 * the body. The first input starts the engine, nearly switches off gravity and spins the
 * propellers. The up/down control reels a rope joint in or out while its sound plays, and stopLine
 * ends the reeling. Hook catching, and cleanup on destruction or deletion, are passed on to the
 * HookTrigger.
 */
using System.Collections;
using UnityEngine;

public class Helicopter : BaseVehicle
{
    float initialRopeDistance = 0.5f;
    public Transform backPropeller;

    public Rigidbody2D body;
    public DistanceJoint2D distanceJoint;
    public HookTrigger hookTrigger;
    public Animator propellerAnimator;

    public AudioSource lineAudioSource;

    RopeRenderer rope;
    bool started;
    bool lineAudioPlaying;
    float controllerDirX;
    float controllerDirY;
    float lineDir;

    public override void onAwake()
    {
        // Places an empty child at the body's local centre of mass.
        GameObject centerOfMassObject = new GameObject();
        centerOfMassObject.transform.parent = gameObject.transform;
        centerOfMassObject.transform.localPosition = body.centerOfMass;
    }

    public override void onStart()
    {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED)
        {
            engineAudioSource.mute = true;
            lineAudioSource.mute = true;
        }
        rope = new RopeRenderer(distanceJoint, gameObject, 0f, "black", direction);
        // Passing no vehicle means the hook skips its attach and detach callbacks, so the
        // helicopter's speed is not changed by a load.
        hookTrigger.passGameScene(gameScene, null);

    }

    public override void onVehicleActivated()
    {
        onActivateVehicle();
        if (started)
        {
            startEngineSound();
        }
    }

    public void FixedUpdate()
    {

        // With no vertical input and the body falling, a small upward force of 3 slows the
        // descent.
        if (controllerDirY == 0 && body.velocity.y < 0)
        {
            body.AddForce(new Vector2(0, 3));
        }

        // Each branch lerps the tilt and pitch toward a target at a rate tied to deltaTime: nose
        // up to 10 and pitch 1.5 for left, level and 1 for none, and -15 and 0.7 for right.
        if (controllerDirX == -1)
        {
            body.rotation = Mathf.Lerp(body.rotation, 10f, Time.deltaTime * 2);
            engineAudioSource.pitch = Mathf.Lerp(engineAudioSource.pitch, 1.5f, Time.deltaTime * 2);
        }
        else if (controllerDirX == 0)
        {
            body.rotation = Mathf.Lerp(body.rotation, 0, Time.deltaTime * 3);
            engineAudioSource.pitch = Mathf.Lerp(engineAudioSource.pitch, 1f, Time.deltaTime * 2);
        }
        else if (controllerDirX == 1)
        {
            body.rotation = Mathf.Lerp(body.rotation, -15f, Time.deltaTime * 2);
            engineAudioSource.pitch = Mathf.Lerp(engineAudioSource.pitch, 0.7f, Time.deltaTime * 2);
        }

        if (controllerDirX != 0 || controllerDirY != 0)
        {
            // Runs once, on the first input: gravity drops to 0.02 so the craft mostly hovers, and
            // the engine and propeller animation start.
            if (!started)
            {
                body.gravityScale = 0.02f;
                startEngineSound();
                propellerAnimator.enabled = true;
                started = true;
            }
            // Input is weighted 2 sideways and 5 vertically, so a full up press gives a force of
            // (0, 5).
            body.AddForce(new Vector2(controllerDirX * 2, controllerDirY * 5));
        }

        // Reeling runs only while the line sound plays. Each step moves the rope by 0.0105 against
        // lineDir, so lineDir 1 shortens it and stops at 0.5, while -1 lengthens it with no limit.
        if (lineAudioPlaying && !(lineDir == 1 && distanceJoint.distance <= initialRopeDistance))
        {
            distanceJoint.distance += 0.0105f * (-lineDir);
        }


    }

    private void startEngineSound()
    {
        // The pitch starts low at 0.5 and the coroutine raises it toward normal; the isPlaying
        // check avoids restarting a running engine.
        if (engineAudioSource != null && !engineAudioSource.isPlaying)
        {
            engineAudioSource.pitch = 0.5f;
            engineAudioSource.Play();
            StartCoroutine(engineStartPitch());
        }
    }

    public override void onUpdate()
    {
        if (started)
        {
            backPropeller.Rotate(0f, 0f, 500f * Time.deltaTime);
        }
        rope.updateRope();
    }



    public override void onDigitalControllerChanged(float dirX, float dirY)
    {
        this.controllerDirX = dirX;
        this.controllerDirY = dirY;
    }

    public override void onUpDownControllerChanged(float y)
    {
        lineDir = y;
        if (!lineAudioPlaying)
        {
            lineAudioSource.Play();
            lineAudioPlaying = true;
        }
    }

    public override void onActivateVehicle()
    {
        gameScene.displayController(true, true, false, true);
        hookTrigger.onActivateVehicle();
    }

    public override void accelerate(float direction)
    {

    }

    public override void stop()
    {
    }

    public override void stopLine()
    {
        if (lineAudioPlaying)
        {
            lineAudioSource.Stop();
            lineAudioPlaying = false;
        }
    }

    IEnumerator engineStartPitch()
    {
        float elapsedTime = 0;

        while (elapsedTime < 3f)
        {
            // The lerp factor grows from 0 to nearly 1 over 3 seconds, so the pitch closes on 1
            // faster as time passes.
            engineAudioSource.pitch = Mathf.Lerp(engineAudioSource.pitch, 1, elapsedTime / 3f);
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    public override void onCatchButtonPressed()
    {
        hookTrigger.onCatchButtonPressed();
    }

    public override VehicleType getVehicleType()
    {
        return VehicleType.HELICOPTER;
    }

    public override void onObjectDestroyed(int explodedObjectID)
    {
        hookTrigger.onObjectDestroyed(explodedObjectID);
    }

    public override string getDriveVehicleString()
    {
        return GameManager.getInstance.getTextLoader().VEHICLE_HELICOPTER;
    }

    public override void onDeleteSelf()
    {
        hookTrigger.onVehicleDeleted();
    }

    public override void onDeactivateVehicle()
    {
        base.onDeactivateVehicle();
        // Clearing the stored input stops FixedUpdate from pushing or tilting a vehicle the player
        // has left.
        controllerDirX = 0;
        controllerDirY = 0;
        if (lineAudioPlaying)
        {
            lineAudioSource.Stop();
            lineAudioPlaying = false;
        }
    }


}
