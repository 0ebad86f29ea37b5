/*
 * Tapping runs the base touch logic and ignores its result, then plays the sound and posts
 * TEXT_EVENT with TextKey; the tap is always reported as handled.
 */
using UnityEngine;

public class ECTextEvent : ECTouchEvent
{
    [HideInInspector]
    public string TextKey;

    public override bool OnTouch()
    {
        base.OnTouch();

        if (Sound != null)
        {
            GameManager.Sound.PlaySE(Sound.name);
        }

        NotificationCenter.Instance.PostNotification(MSG.TEXT_EVENT, this.TextKey);
        return true;
    }
}
