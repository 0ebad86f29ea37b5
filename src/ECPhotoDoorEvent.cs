using UnityEngine;

public class ECPhotoDoorEvent : ECTouchEvent {

    public override bool OnTouch()
    {

        // An empty Flag makes the door do nothing and report false.
        if (Flag == string.Empty) return false;
        if (FlagManager.Instance.GetFlagStatus(Flag) != EventFlagStatus.Hidden)
		{
	        // An empty NeedItem means no item is required. Otherwise a wrong current item plays
	        // the lock sound, posts the locked text and fails.
	        if (NeedItem != string.Empty && Singleton<ItemManager>.Instance.CurrentItem != NeedItem)
	        {
			GameManager.Sound.PlaySE(Sounds.se_door_lock);
			NotificationCenter.Instance.PostNotification ("MSG_TEXT_EVENT", Strings.LK_COMMON_LOCK.ToString());
	        	return false;
	        }
	
			if (OverItem) Singleton<ItemManager>.Instance.Remove(NeedItem);
			if (Sound != null) GameManager.Sound.PlaySE(Sound.name.ToString());
			FlagManager.Instance.SetFlagStatus(ECEventFlags.photoroom_open, EventFlagStatus.First);
            FlagManager.Instance.SetFlagStatus(Flag, EventFlagStatus.Hidden, true, true);
		}

        // Once Flag is Hidden, touches skip all of the above and simply report true.
        return true;
    }

}
