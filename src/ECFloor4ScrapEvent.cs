/*
 * Starts a scrap event on touch while its flag is not Hidden. It hides the children and posts the
 * scrap, then waits for the detail panel to close. It then locks input and shows three text lines:
 * after 1 s, then 5 s apart, then 3 s before the flags. It sets the flags and unlocks, then opens
 * the map tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ECFloor4ScrapEvent : ECScrapEvent
{
	public override bool OnTouch()
	{
		if (FlagManager.Instance.GetFlagStatus(this.Flag) != EventFlagStatus.Hidden)
		{
			if (this.Sound != null)
			{
				GameManager.Sound.PlaySE(this.Sound.name);
			}
			base.StartCoroutine(this.StartEvent());
			return true;
		}
		return false;
	}

	private IEnumerator StartEvent()
	{
		foreach (Transform t in base.transform)
		{
			t.gameObject.SetActive(false);
		}
		NotificationCenter.Instance.PostNotification("MSG_GET_SCRAP", this.ScrapFlag);
		while (Singleton<GUIGroup>.Instance.ScrapDetail.gameObject.activeInHierarchy)
		{
			yield return new WaitForSeconds(0.1f);
		}
		GameController.Instance.Lock();
		yield return new WaitForSeconds(1f);
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP10.ToString());
		yield return new WaitForSeconds(5f);
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP11.ToString());
		yield return new WaitForSeconds(5f);
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_EVENTTEXT_OP12.ToString());
		yield return new WaitForSeconds(3f);
		// Hiding this flag stops later touches. Only the last flag call passes the two extra true
		// arguments.
		FlagManager.Instance.SetFlagStatus(this.Flag, EventFlagStatus.Hidden);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.floor4_ghost_generator, EventFlagStatus.First);
		FlagManager.Instance.SetFlagStatus(this.ScrapFlag, EventFlagStatus.First, true, true);
		GameController.Instance.UnLock();
		// The map tutorial opens only after input is unlocked.
		Singleton<GUIGroup>.Instance.HUD.ShowMapTutorial();
		yield break;
	}
}
