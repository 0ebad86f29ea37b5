/*
 * After base initialization, an event whose flag is at First waits Delay seconds and then advances
 * the flag to Second; any other status starts no timer.
 */
using System;
using UnityEngine;
using System.Collections;

public class ECTimeEvent : ECEvent
{
    public float TextDelay;

    public float Delay;

    public float Interval;

    public string TextKey;

    public UnityEngine.Object Sound;

    public override void Initialize()
    {
        base.Initialize();
        if (FlagManager.Instance.GetFlagStatus(this.Flag) == EventFlagStatus.First)
        {
            StartCoroutine(EventCoroutine(this.Delay));
        }
    }

    /// <summary>
    /// As a coroutine, the wait ends early if this object is disabled or destroyed.
    /// </summary>
    private IEnumerator EventCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);

        FlagManager.Instance.SetFlagStatus(this.Flag, EventFlagStatus.Second, true, true);
    }
}
