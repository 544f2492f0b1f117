/*
 * Singleton elastic in-out ease. Before the halfway point it returns half of EaseElasticIn's
 * value; after it, it returns 0.5 plus half of EaseElasticOut's value. Each half is given doubled
 * elapsed time and a ratio rebased to that half.
 */
using UnityEngine;

public class EaseElasticInOut : IEaseFunction
{
    static EaseElasticInOut instance = null;
    static readonly object padlock = new object();

    private EaseElasticInOut()
    {
    }

    public static EaseElasticInOut getInstance
    {
        get
        {
            lock (padlock)
            {
                if (instance == null)
                {
                    instance = new EaseElasticInOut();
                }
                return instance;
            }
        }
    }

    public float getPercentage(float pSecondsElapsed, float pDuration)
    {
        float s = pSecondsElapsed / pDuration;
        // Example: duration 2 and elapsed 1.5 give s 0.75, so the second branch passes elapsed 1
        // and ratio 0.5.
        if(s < 0.5f)
        {
            return 0.5f * EaseElasticIn.getValue(2f * pSecondsElapsed, pDuration, 2f * s);
        }
        else
        {
            return 0.5f + 0.5f * EaseElasticOut.getValue(pSecondsElapsed * 2f - pDuration, pDuration, s * 2f - 1f);
        }
    }
}
