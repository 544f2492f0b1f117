/*
 * Elastic ease-out: progress jumps toward 1, overshoots, and settles with shrinking swings. It
 * shares the lazily created, lock-guarded singleton and the getPercentage-to-getValue path with
 * the ease-in variant.
 */
using UnityEngine;

public class EaseElasticOut : IEaseFunction
{
    //Singleton
    private static EaseElasticOut instance = null;
    private static readonly object padlock = new object();

    private static float PI_TWICE = Mathf.PI * 2;

    public static EaseElasticOut getInstance
    {
        get
        {
            lock (padlock)
            {
                if (instance == null)
                {
                    instance = new EaseElasticOut();
                }

                return instance;
            }
        }
    }

    //--Constructor Methods---
    private EaseElasticOut()
    {

    }

    //--Public Methods---

    /// FUNCTION THAT RETURNS PERCENTAGE ///
    public float getPercentage (float pSecondsElapsed, float pDuration)
    {
        return getValue(pSecondsElapsed, pDuration, pSecondsElapsed / pDuration);
    }


    /// FUNCTION THAT CALCULATE VALUE FROM PERCENTAGE ///
    public static float getValue(float pSecondsElapsed, float pDuration, float pPercentageDone)
    {
        if (pSecondsElapsed == 0)
        {
            return 0;
        }
        if (pSecondsElapsed == pDuration)
        {
            return 1;
        }

        // A period of 0.3 of the duration, shifted by a quarter period, gives sin(-PI/2) = -1 at
        // progress 0, so the formula yields 1 - 1 = 0 there.
        float valueC = pDuration * 0.3f;
        float valueS = valueC / 4;

        // The 2^(-10p) envelope shrinks from 1 to about 0.001, so the swings around 1 fade as
        // progress nears the end.
        return 1 + Mathf.Pow(2, -10 * pPercentageDone) * Mathf.Sin((pPercentageDone * pDuration - valueS) * PI_TWICE / valueC);
    }
}
