/*
 * Base tap handler for scene events: CheckEventHint calls OnTouch, and a true result means the tap
 * was consumed and later hits are skipped.
 */
using System;
using UnityEngine;

public class ECTouchEvent : ECEvent
{
    public int Count;

    public UnityEngine.Object Sound;

    public bool IsOnce;

    protected int touchCount;

    public bool CompleteHidden;

    public Func<Vector3, bool> ShowCustomizeTouchEffect;

    public virtual bool OnTouch()
    {
        // Returning false with no flag lets the tap fall through to the next hit.
        if (this.Flag == string.Empty)
        {
            return false;
        }

        // A Hidden flag consumes the tap without any effect.
        if (FlagManager.Instance.GetFlagStatus(this.Flag) != EventFlagStatus.Hidden)
        {
            if ((this.NeedItem != string.Empty) && (Singleton<ItemManager>.Instance.CurrentItem != this.NeedItem))
            {
                return false;
            }

            if (this.Sound != null)
            {
                GameManager.Sound.PlaySE(this.Sound.name);
            }

            this.touchCount++;
            // Completes on the Count-th qualifying touch: with Count 3, the third touch sets the
            // flag to Normal, or to Hidden when CompleteHidden is set. A Count of 0 or 1 completes
            // at once, and later touches keep passing this test.
            if (this.touchCount >= this.Count)
            {
                if (this.OverItem)
                {
                    Singleton<ItemManager>.Instance.Remove(this.NeedItem);
                }

                FlagManager.Instance.SetFlagStatus(this.Flag, this.CompleteHidden ? EventFlagStatus.Hidden : EventFlagStatus.Normal, true);
            }
        }

        return true;
    }
}
