/*
 * Singleton ease that returns elapsed time over duration, unclamped: 3 seconds of 2 gives 1.5, and
 * a zero duration gives an infinite or NaN float.
 */
using UnityEngine;

public class EaseLinear : IEaseFunction {

    static EaseLinear instance = null;
    static readonly object padlock = new object();

    private EaseLinear()
    {
    }

    public static EaseLinear getInstance
    {
        get
        {
            lock (padlock)
            {
                if (instance == null)
                {
                    instance = new EaseLinear();
                }
                return instance;
            }
        }
    }

    public float getPercentage(float pSecondsElapsed, float pDuration)
    {
        return (pSecondsElapsed / pDuration);
    }
}
