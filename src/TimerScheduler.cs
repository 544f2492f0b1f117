using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Millisecond timers on scaled game time, run each frame by one runner kept across scene loads.
/// A timer fires every interval until it has fired repeat times; a repeat of 0 keeps it firing
/// until RemoveTimer.
/// </summary>
public class TimerScheduler : MonoBehaviour
{
    private class Timer
    {
        public uint id;
        public float interval;
        public int repeat;
        public int fired;
        public float elapsed;
        public Action callback;
    }

    private static TimerScheduler runner;
    private static uint lastID;

    private List<Timer> timers = new List<Timer>();

    public static uint AddTimer(int milliseconds, int repeat, Action callback)
    {
        if (runner == null)
        {
            runner = new GameObject("TimerScheduler").AddComponent<TimerScheduler>();
            DontDestroyOnLoad(runner.gameObject);
        }
        Timer timer = new Timer();
        timer.id = ++lastID;
        timer.interval = milliseconds;
        timer.repeat = repeat;
        timer.callback = callback;
        runner.timers.Add(timer);
        return timer.id;
    }

    public static void RemoveTimer(uint id)
    {
        if (runner != null)
        {
            runner.timers.RemoveAll(t => t.id == id);
        }
    }

    private void Update()
    {
        foreach (Timer timer in timers.ToArray())
        {
            if (!timers.Contains(timer))
            {
                continue;
            }
            timer.elapsed += Time.deltaTime * 1000f;
            if (timer.elapsed >= timer.interval)
            {
                timer.elapsed -= timer.interval;
                timer.fired++;
                if (timer.repeat > 0 && timer.fired >= timer.repeat)
                {
                    timers.Remove(timer);
                }
                timer.callback();
            }
        }
    }
}
