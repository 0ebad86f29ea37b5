/*
 * Tapping hides this event's own flag, sets ScrapFlag to First and posts GET_SCRAP with that flag
 * name. No item is checked, and the tap is always reported as handled.
 */
using UnityEngine;

public class ECScrapEvent : ECTouchEvent
{
    public string ScrapFlag;

    public override bool OnTouch()
    {
        if (this.Sound != null)
        {
            GameManager.Sound.PlaySE(this.Sound.name);
        }

        FlagManager.Instance.SetFlagStatus(this.Flag, EventFlagStatus.Hidden);
        FlagManager.Instance.SetFlagStatus(this.ScrapFlag, EventFlagStatus.First, true, true);

        NotificationCenter.Instance.PostNotification(MSG.GET_SCRAP, ScrapFlag);
        return true;
    }
}
