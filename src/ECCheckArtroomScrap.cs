/*
 * Each frame, once the flag is First, no sub screen is showing and nothing is running, it locks
 * the game and runs a timed sequence. It shows two messages, sets the baby sound and toilet blood
 * flags, enables hint_10, hides its own flag, then unlocks.
 */
using UnityEngine;
using System.Collections;

public class ECCheckArtroomScrap : ECEvent {

	public bool Excuting;

	protected override void FrameUpdate ()
	{
		if(!Excuting &&
			FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First &&
			!Singleton<GUIGroup>.Instance.IsSubShowed)
		{
			// Set before starting, so later frames don't launch the sequence again.
			Excuting = true;
			StartCoroutine(EventCoroutine());
		}
	}
	
	
	IEnumerator EventCoroutine()
	{
		GameController.Instance.Lock();
		
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_ARTROOM_NAOMI_1.ToString());
		
		yield return new WaitForSeconds(3);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.baby_sound,EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.toilet_blood_door,EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.toilet_blood_toilet,EventFlagStatus.First,true);
		
		yield return new WaitForSeconds(2);
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_ARTROOM_NAOMI_2.ToString());
		
		yield return new WaitForSeconds(3);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.hint_10,EventFlagStatus.Normal);
		FlagManager.Instance.SetFlagStatus(Flag,EventFlagStatus.Hidden,true,true);
		GameController.Instance.UnLock();
	}
}
