/*
 * Handles the correct infirmary password. After a half-second pause under GameController's lock,
 * it plays the door sound, swaps the lock flags from closed to open and posts the linked detail
 * event.
 */
using UnityEngine;
using System.Collections;

public class InfirmaryPasswordDetailEventData : PasswordDetailEventData
{
	public ECDetailEventData DetailEventData;
	
	/// <summary>
	/// byCoin is ignored; both ways of unlocking run the same sequence.
	/// </summary>
	public override void Unlock(bool byCoin)
	{
		StartCoroutine(UnlockCoroutine());
	}
	
	private IEnumerator UnlockCoroutine()
	{
		GameController.Instance.Lock();
		
		yield return new WaitForSeconds(0.5f);
		
		GameManager.Sound.PlaySE(Sounds.se_tobira_open2);
		
		FlagManager.Instance.SetFlagStatus(ECEventFlags.infirmary_lock_close, EventFlagStatus.Hidden);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.infirmary_lock_open, EventFlagStatus.First, true, true);
		
		NotificationCenter.Instance.PostNotification("MSG_DETAIL_EVENT", DetailEventData);
		
		GameController.Instance.UnLock();
	}
}
