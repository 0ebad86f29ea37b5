/*
 * Runs a one-time photo scene once its flag is First and no sub GUI is showing. FrameUpdate polls
 * each frame and starts the coroutine, which locks input and then takes one of three branches. If
 * the LK_SCRAP_ONOPHOTO flag has left Initlize, it shows two messages and unlocks. Otherwise, if
 * all four item_block items are held, it shows two messages, unlocks and swaps the two b1 door
 * flags. If neither holds, it plays a timed bad-ending sequence of sound, camera shake and
 * sprites, then calls ShowEnding(1).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ECCheckPhotoEvent : ECEvent {

	/// <summary>
	/// This is set before the coroutine starts and is never cleared, so each instance runs the
	/// event at most once, even if the flag stays First.
	/// </summary>
	public bool Excuting = false;
	public GameObject Otoishi;
	public SpriteRenderer Knife, Blood1, Blood2, Eye1, Eye2;

	protected override void FrameUpdate ()
	{
		// All three checks must pass on the same frame: not yet running, flag First, and no sub
		// GUI open.
		if(!Excuting && FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First && !GUIGroup.Instance.IsSubShowed)
		{
			Excuting = true;
			StartCoroutine(EventCoroutine());
		}
	}

	private IEnumerator EventCoroutine()
	{
		// The first two branches release this lock. The last branch ends in ShowEnding with the
		// lock still held.
		GameController.Instance.Lock();
		yield return new WaitForSeconds(1.0f);

		// This branch is checked before the items, so any status other than Initlize wins even
		// when all four blocks are held.
		int flagStatus = FlagManager.Instance.GetFlagStatus(ECEventFlags.LK_SCRAP_ONOPHOTO);
		if(flagStatus != EventFlagStatus.Initlize)
		{
			NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_PHOTOROOM2_PHTO_OHNO_1.ToString());
			yield return new WaitForSeconds (4.0f);
			
			NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_PHOTOROOM2_PHTO_OHNO_2.ToString());
			yield return new WaitForSeconds (4.0f);
			GameController.Instance.UnLock();
		}
		else if(ItemManager.Instance.ContainsItem("item_block_1") && 
		   ItemManager.Instance.ContainsItem("item_block_2")&& 
		   ItemManager.Instance.ContainsItem("item_block_3")&& 
		   ItemManager.Instance.ContainsItem("item_block_4"))
		{
			// This branch is reached only when the scrap flag is still Initlize and all four
			// item_block items are present.
			NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_PHOTOROOM2_PHTO_OTOISHI_1.ToString());
			yield return new WaitForSeconds (4.0f);
			
			NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_PHOTOROOM2_PHTO_OTOISHI_2.ToString());
			yield return new WaitForSeconds (4.0f);
			GameController.Instance.UnLock();
			// The not-looked door flag is hidden and the looked one raised to First, so the door
			// changes state only on this branch.
			FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_door_not_looked_photo,EventFlagStatus.Hidden);
			FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_door_looked_photo,EventFlagStatus.First, true, true);
		}
		else
		{
			// This is the fallback when any block is missing. It reuses the second message of the
			// branch above before moving into the bad ending.
			NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_PHOTOROOM2_PHTO_OTOISHI_2.ToString());
			yield return new WaitForSeconds (4.0f);
			
			// The HUD is hidden, but the knife, blood and eye sprites below still use its
			// transform position as their anchor.
			GUIGroup.Instance.HUD.gameObject.SetActive(false);
			
			NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_PHOTOROOM2_OTOISHI_LAST_1.ToString());
			yield return new WaitForSeconds (4.0f);
			
			GameManager.Sound.StopBGM ();
			GameManager.Sound.PlaySE(Sounds.se_badlast);
			
			GameManager.Sound.Vibrate();
			
			Otoishi.gameObject.SetActive(true);
			// The sprite is placed in world space at the camera position plus (30, -30, 800), so
			// it sits well ahead of the camera on z.
			Otoishi.transform.position = GameController.Instance.CurrentScene.SceneCamera.transform.position + new Vector3(30, -30, 800);
			iTween.ShakePosition (GameController.Instance.CurrentScene.SceneCamera.gameObject, new Vector3(10, 10, 0), 2.0f);
			
			yield return new WaitForSeconds (2.0f);
			
			NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT",Strings.LK_PHOTOROOM2_OTOISHI_LAST_2.ToString());
			yield return new WaitForSeconds (4.0f);
			
			Knife.gameObject.SetActive(true);
			
			// The knife starts 500 left of the HUD and the MoveAdd slides it 1000 right in 1 s, so
			// it ends 500 right of the HUD.
			Knife.transform.position = GUIGroup.Instance.HUD.transform.position + new Vector3(-500,130, -110.0f);
			GameManager.Sound.StopSE();
			GameManager.Sound.PlaySE(Sounds.se_knifeslash);
			iTween.MoveAdd(Knife.gameObject, iTween.Hash ("x", 1000, "time",1));
			iTween.ShakePosition (GameController.Instance.CurrentScene.SceneCamera.gameObject, new Vector3(10, 10, 0), 2.0f);
			
			yield return new WaitForSeconds (1.0f);
			
			Blood1.gameObject.SetActive(true);
			Blood2.gameObject.SetActive(true);
			// Both blood sprites start 1000 above the HUD and fall 1500, ending 500 below. Blood2
			// takes 5 s and Blood1 takes 7 s, so they drift apart, and their z values differ by
			// one.
			Blood1.transform.position = GUIGroup.Instance.HUD.transform.position + new Vector3(0, 1000, -120.0f);
			Blood2.transform.position = GUIGroup.Instance.HUD.transform.position + new Vector3(0, 1000, -121.0f);
			
			iTween.MoveAdd(Blood1.gameObject, iTween.Hash ("y", -1500, "time",7, "easetype", iTween.EaseType.linear));
			iTween.MoveAdd(Blood2.gameObject, iTween.Hash ("y", -1500, "time",5, "easetype", iTween.EaseType.linear));
			
			yield return new WaitForSeconds (3.0f);
			
			Eye1.gameObject.SetActive(true);
			Eye2.gameObject.SetActive(true);
			// The eyes start at +700 and -700 and each moves 550 toward the center over 5 s,
			// meeting at +150 and -150.
			Eye1.transform.position = GUIGroup.Instance.HUD.transform.position + new Vector3(0, 700, -130.0f);
			Eye2.transform.position =  GUIGroup.Instance.HUD.transform.position + new Vector3(0, -700, -131.0f);	
			iTween.MoveAdd(Eye1.gameObject, iTween.Hash ("y", -550, "time",5, "easetype", iTween.EaseType.linear));
			iTween.MoveAdd(Eye2.gameObject, iTween.Hash ("y", 550, "time",5, "easetype", iTween.EaseType.linear));
			
			// Seven seconds outlasts the 5 s eye tweens and the rest of Blood1's 7 s fall, which
			// started 3 s earlier, so every motion finishes before the ending.
			yield return new WaitForSeconds (7.0f);
			
			GameController.Instance.ShowEnding(1);
		}
	}
}
