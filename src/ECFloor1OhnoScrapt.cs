/*
 * On touch, starts a scrap event only while its flag is not Hidden, playing the optional sound and
 * returning true. The coroutine hides all children, posts the scrap message and waits until the
 * scrap detail panel closes. It then locks input, shows a line of text, sets the hint and memo
 * flags, and hides its own flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ECFloor1OhnoScrapt : ECScrapEvent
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
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_CORRIDOR_OTO_SAEKO);
		yield return new WaitForSeconds(3f);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.hint_04, EventFlagStatus.Normal);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.LK_SCRAP_ONOMEMO_SAEKO, EventFlagStatus.First);
		// Hiding this flag makes every later OnTouch return false, so the event runs once.
		FlagManager.Instance.SetFlagStatus(this.Flag, EventFlagStatus.Hidden, true, true);
		GameController.Instance.UnLock();
		yield break;
	}
}
