/*
 * Models a fire that grows back over time and shrinks when particles hit it. Every tenth particle
 * collision lowers the fire by one step, which reduces the emission rate of both particle systems,
 * the sensor collider's height and the particle start speeds. Update adds one step back per
 * interval, but only after three seconds pass with no hits. When the level reaches zero, the
 * object is moved to (0, -15) and marked extinguished, and Update stops regrowing it.
 */
using UnityEngine;

public class FireSensor : MonoBehaviour
{
    public BoxCollider2D sensor;
    public ParticleSystem fireParticleSystem;
    public ParticleSystem smokeParticleSystem;

    /// <summary>
    /// Compared with a strict greater-than in Update, so with 1 a step happens on the first frame
    /// after more than one second has built up. setIncreaseRate overwrites it.
    /// </summary>
    public int increaseFireEverySeconds = 1;

    private int hitCounter = 0;

    /// <summary>
    /// One rate is shared by the fire and smoke emission and moves 1.5 per step: 30 at level 20,
    /// and 30 - 20 * 1.5 = 0 at level zero.
    /// </summary>
    private float startRate = 30.0f;

    private ParticleSystem.EmissionModule fireEmission;
    private ParticleSystem.EmissionModule smokeEmission;

    /// <summary>
    /// Starts at the maximum of 20, so a full fire needs 20 reductions, or 200 collisions, to go
    /// out.
    /// </summary>
    private int fireLevel = 20;

    private Vector2 tempOffset = new Vector2();
    private Vector2 tempSize = new Vector2();


    private float lastWaterContactTime = 0f;
    private float secondsElapsed = 0f;
    private bool extinguished = false;


    void Start()
    {
        fireEmission = fireParticleSystem.emission;
        smokeEmission = smokeParticleSystem.emission;
    }

    private void Update()
    {
        if (!extinguished)
        {
            // Holds regrowth until three seconds after the last hit.
            if (Time.time - lastWaterContactTime >= 3.0f)
            {
                // Hits do not reset this, so time gathered before a hit still counts once regrowth
                // resumes.
                secondsElapsed += Time.deltaTime;
                if (secondsElapsed > this.increaseFireEverySeconds)
                {
                    this.increaseFire();
                    secondsElapsed = 0;
                }
            }
        }
    }

    void OnParticleCollision(GameObject other)
    {
        hitCounter++;
        if (hitCounter == 10)
        {
            this.reduceFire();
            hitCounter = 0;
        }
        lastWaterContactTime = Time.time;
    }

    private void reduceFire()
    {
        // The compound assignment updates startRate before the curve is built, so the new lower
        // rate is applied.
        var emissionRate = new ParticleSystem.MinMaxCurve(startRate -= 1.5f);
        fireEmission.rate = emissionRate;
        smokeEmission.rate = emissionRate;

        // The centre moves down by 0.03 while the height shrinks by 0.06, so the bottom edge stays
        // put and only the top drops.
        tempOffset = sensor.offset;
        tempOffset.y -= 0.03f;
        sensor.offset = tempOffset;

        tempSize = sensor.size;
        tempSize.y -= 0.06f;
        sensor.size = tempSize;

        // Speed is lowered only while the fire speed is above 1.0, which keeps it from falling
        // much below that.
        if (fireParticleSystem.startSpeed > 1.0f)
        {
            fireParticleSystem.startSpeed -= 0.1f;
            smokeParticleSystem.startSpeed -= 0.125f;
        }
        this.fireLevel--;
        if (this.fireLevel == 0)
        {
            this.gameObject.transform.position = new Vector2(0, -15.0f);
            this.extinguished = true;
        }
    }

    private void increaseFire()
    {
        if (this.fireLevel < 20)
        {
            var emissionRate = new ParticleSystem.MinMaxCurve(startRate += 1.5f);
            fireEmission.rate = emissionRate;
            smokeEmission.rate = emissionRate;
            tempOffset = sensor.offset;
            tempOffset.y += 0.03f;
            sensor.offset = tempOffset;
            tempSize = sensor.size;
            tempSize.y += 0.06f;
            sensor.size = tempSize;
            // Speed rises only while under 3.32, mirroring the lower bound in reduceFire.
            if (fireParticleSystem.startSpeed < 3.32f)
            {
                fireParticleSystem.startSpeed += 0.1f;
                smokeParticleSystem.startSpeed += 0.125f;
            }
            this.fireLevel++;
        }
    }

    public bool isExtinguished()
    {
        return extinguished;
    }

    public void setIncreaseRate(int rate)
    {
        this.increaseFireEverySeconds = rate;
    }
}
