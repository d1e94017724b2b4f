/*
 * Queues callbacks that LateUpdate runs: timed ones once Time.time reaches their due time,
 * end-of-frame ones on the current frame. Due timers are collected before any runs, so a timer
 * added by a callback waits for a later frame, and swapping the end-of-frame list does the same
 * for new end-of-frame calls.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时回调：WaitTime after that much game time, WaitEndFram at the end of the frame.
/// </summary>
public class TimerMgr : Singleton<TimerMgr>
{
    List<KeyValuePair<float, Timer_FacEvent>> timers = new List<KeyValuePair<float, Timer_FacEvent>>();
    List<Timer_FacEvent> endFrams = new List<Timer_FacEvent>();

    public void WaitTime(float seconds, Timer_FacEvent callBack)
    {
        timers.Add(new KeyValuePair<float, Timer_FacEvent>(Time.time + seconds, callBack));
    }

    public void WaitEndFram(Timer_FacEvent callBack)
    {
        endFrams.Add(callBack);
    }

    void LateUpdate()
    {
        foreach (KeyValuePair<float, Timer_FacEvent> timer in timers.FindAll(t => t.Key <= Time.time))
        {
            timers.Remove(timer);
            timer.Value();
        }

        List<Timer_FacEvent> calls = endFrams;
        endFrams = new List<Timer_FacEvent>();
        calls.ForEach(call => call());
    }
}
