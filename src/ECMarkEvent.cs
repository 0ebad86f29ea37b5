/*
 * Collectible mark. The first touch plays its sound, sets the flag to 2 and posts MSG_GET_MARK
 * with Type. Touches are refused once it is collected or while a linked Silverlight is unshown.
 */
using UnityEngine;

public class ECMarkEvent : ECTouchEvent
{
    public ECSilverlightEvent Silverlight;

	public override bool OnTouch()
	{
        if (Silverlight != null && !Silverlight.IsShowed)
        {
            return false;
        }

		if (FlagManager.Instance.GetFlagStatus(Flag) != EventFlagStatus.Normal)
		{
			if(Sound != null)
			{
				GameManager.Sound.PlaySE(Sound.name.ToString());
			}

			FlagManager.Instance.SetFlagStatus(Flag, EventFlagStatus.Normal, true, true);
			NotificationCenter.Instance.PostNotification("MSG_GET_MARK", Type);
			return true;
		}

		return false;
	}
}
