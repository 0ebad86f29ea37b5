/*
 * Each frame, once the flag is First, no sub screen is showing and nothing is running, it locks
 * the game and plays a scare. The camera pans to local x 400, and the sprite fades in with a
 * sound, vibration and shake. A voice follows as the sprite fades out, then the ohno_phone flag is
 * set and the game unlocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ECCheckEntrancePhoto : ECEvent {

	public bool Excuting;
	public SpriteRenderer Sprite;

	protected override void FrameUpdate ()
	{
		if(!Excuting &&
			FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First &&
			!Singleton<GUIGroup>.Instance.IsSubShowed)
		{
			Excuting = true;
			StartCoroutine(EventCoroutine());
		}
	}
	
	
	IEnumerator EventCoroutine()
	{
		GameController.Instance.Lock();
		
		iTween.MoveTo(GameController.Instance.CurrentScene.SceneCamera.gameObject,iTween.Hash(
			"position",new Vector3(400,0,GameController.Instance.CurrentScene.SceneCamera.transform.localPosition.z),
			"islocal",true,
			"time",.5f));
		
		yield return new WaitForSeconds(1);
		Sprite.color = new Color(1,1,1,0);
		Sprite.gameObject.SetActive(true);
		Sprite.ColorTo(new Color(1,1,1,1),.5f);
		GameManager.Sound.PlaySE(Sounds.se_shock2);
		GameManager.Sound.Vibrate();
		iTween.ShakePosition(GameController.Instance.CurrentScene.SceneCamera.gameObject,new Vector3(10,10,0),2);
		
		yield return new WaitForSeconds(2);
		GameManager.Sound.PlaySE(Sounds.se_voice_mitsuketa);
		Sprite.ColorTo(new Color(1,1,1,0),2);
		
		yield return new WaitForSeconds(2);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.ohno_phone,EventFlagStatus.First);
		// Hiding this flag makes the FrameUpdate check false from now on, together with Excuting.
		FlagManager.Instance.SetFlagStatus(Flag,EventFlagStatus.Hidden,true,true);
		GameController.Instance.UnLock();
	}
}
