/*
 * On touch, plays the optional sound and posts MSG_DETAIL_EVENT with the first detail prefab, so
 * the array needs at least one entry.
 */
using UnityEngine;

public class ECDetailEvent : ECTouchEvent
{
	public ECDetailEventData[] ECDetailEventDataPrefabs;

	public override bool OnTouch()
	{
		if(Sound != null)
		{
			GameManager.Sound.PlaySE(Sound.name);
		}

		NotificationCenter.Instance.PostNotification("MSG_DETAIL_EVENT", ECDetailEventDataPrefabs[0]);
		return true;
	}
}
