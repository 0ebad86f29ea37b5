/*
 * Shows two staff-room messages, 3 s and 4 s apart, with input locked, once its flag is First and
 * no sub GUI is open. Startup runs the base setup and then Initialize. FrameUpdate polls, and the
 * Excuting latch stops a second start.
 */
using UnityEngine;
using System.Collections;

public class ECCheckStaffRoomScrap : ECEvent {

	public bool Excuting = false;

	protected override void Startup ()
	{
		base.Startup ();
		Initialize();
	}
	
	protected override void FrameUpdate ()
	{
		if(!Excuting && FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First && !GUIGroup.Instance.IsSubShowed)
		{
			Excuting = true;
			StartCoroutine(EventCoroutine());
		}
	}
	
	private IEnumerator EventCoroutine()
	{
		GameController.Instance.Lock();
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_STAFFROOM_INGASHI1.ToString());
		yield return new WaitForSeconds (3.0f);
		
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_STAFFROOM_INGASHI2.ToString());
		yield return new WaitForSeconds (4.0f);
		// The flag goes Hidden before the unlock, so by the time input returns the polling
		// condition can no longer match.
		FlagManager.Instance.SetFlagStatus(Flag,EventFlagStatus.Hidden, true, true);	
		GameController.Instance.UnLock();
	}
}
