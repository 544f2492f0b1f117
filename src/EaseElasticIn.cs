/*
 * Elastic ease-in: maps elapsed time to progress that wobbles near 0 with growing swings and
 * settles at 1. One shared instance is created lazily under a lock, and getPercentage passes
 * elapsed/duration into getValue.
 */
using UnityEngine;

public class EaseElasticIn : IEaseFunction
{
    //Singleton
    private static EaseElasticIn instance = null;
    private static readonly object padlock = new object();

    private static float PI_TWICE = Mathf.PI * 2;

    public static EaseElasticIn getInstance
    {
        get
        {
            lock (padlock)
            {
                if (instance == null)
                {
                    instance = new EaseElasticIn();
                }

                return instance;
            }
        }
    }

    //--Constructor Methods---
    private EaseElasticIn()
    {

    }

    //--Public Methods---


    /// FUNCTION THAT RETURNS PERCENTAGE ///
    public float getPercentage (float pSecondsElapsed, float pDuration)
    {
        return getValue(pSecondsElapsed, pDuration, pSecondsElapsed / pDuration);
    }

    
    /// FUNCTION THAT CALCULATE VALUE FROM PERCENTAGE ///
    public static float getValue(float pSecondsElapsed, float pDuration, float pPercentage)
    {
        // The endpoints use exact float equality, so they apply only when elapsed time matches
        // exactly.
        if (pSecondsElapsed == 0)
        {
            return 0;
        }
        if (pSecondsElapsed == pDuration)
        {
            return 1;
        }

        // The oscillation period is 0.3 of the duration. A quarter-period shift puts the sine at
        // -1 at the end time, so the formula meets the endpoint value of 1.
        float valueC = pDuration * 0.3f;
        float valueS = valueC / 4;

        // Shifts progress into -1..0, so the 2^(10p) envelope grows from about 0.001 to 1.
        pPercentage = pPercentage - 1.0f;
        return -Mathf.Pow(2, 10 * pPercentage) * Mathf.Sin((pPercentage * pDuration - valueS) * PI_TWICE / valueC);
    }
}
