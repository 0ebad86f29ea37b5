/*
 * Item pickup. When NeedItem is set, the player must be holding it, and OverItem consumes it. The
 * flag then goes to 4, which hides this object, and MSG_GET_ITEM announces ItemID. With the wrong
 * item held, it shows Text and returns false.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECItemEvent : ECTouchEvent
{
	public string ItemID;
	public string Text;

	public override bool OnTouch()
	{
		if (NeedItem != string.Empty)
		{
			if (Singleton<ItemManager>.Instance.CurrentItem == NeedItem)
			{
				if (OverItem)
				{
					Singleton<ItemManager>.Instance.Remove(NeedItem);
				}
			}
			else
			{
			    if (!string.IsNullOrEmpty(Text))
			    {
			        NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Text);
			    }
				return false;
			}
		}
		
		if(Sound != null)
		{
			GameManager.Sound.PlaySE(Sound.name);
		}

		FlagManager.Instance.SetFlagStatus(Flag, EventFlagStatus.Hidden, true, true);
		NotificationCenter.Instance.PostNotification("MSG_GET_ITEM", ItemID);
		return true;
	}
}
