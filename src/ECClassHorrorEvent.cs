/*
 * A scare triggered by panning the camera. Once the scene camera's local x has gone above CameraX
 * and later drops below CameraBackX, input locks and the camera tweens to CameraPosition. The
 * sprite then fades in, flickers and fades out before the flag is hidden. A looped ghost sound
 * starts at Startup if the flag is First, and stops at fade-out or on destroy.
 */
using UnityEngine;
using System.Collections;

public class ECClassHorrorEvent : ECTouchEvent {

	public SpriteRenderer Sprite;
	public float CameraX,CameraBackX;
	/// <summary>
	/// XOK latches true the first time x exceeds CameraX and is never cleared.
	/// </summary>
	public bool  IsMinus, XOK;
	public Vector3 CameraPosition;
	public bool Excuting = false;

	protected override void Startup ()
	{
		base.Startup ();
		// 最初は完全に消す。
		Sprite.color = new Color(1,1,1,0);
		if(FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First)
		{
			GameManager.Sound.PlayLoopSE(Sounds.se_ghost_appearance);
		}
	}	

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		GameManager.Sound.StopLoopSE();
	}

	private IEnumerator StartEvent()
	{
		// The camera's current local z is copied in, so the tween changes only x and y.
		CameraPosition.z = GameController.Instance.CurrentScene.SceneCamera.transform.localPosition.z;
		iTween.MoveTo(GameController.Instance.CurrentScene.SceneCamera.gameObject, iTween.Hash("position", CameraPosition, "islocal", true, "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		Sprite.ColorTo(new Color(1,1,1,1), 1.0f);
		yield return new WaitForSeconds(1.0f);
		// The integer Range excludes its maximum, giving 5 to 9 toggles. An odd count leaves the
		// sprite inactive, so it is forced active afterwards.
		int loopCount = Random.Range(5, 10);
		for(int i = 0; i < loopCount; ++i)
		{
			Sprite.gameObject.SetActive(!Sprite.gameObject.activeInHierarchy);
			yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
		}
		Sprite.gameObject.SetActive(true);
		Sprite.ColorTo(new Color(1,1,1,0), 2.0f);
		GameManager.Sound.StopLoopSE(3);
		yield return new WaitForSeconds(3.0f);
		GameController.Instance.UnLock();
		FlagManager.Instance.SetFlagStatus(Flag, EventFlagStatus.Hidden, true, true);
		yield break;
	}

	protected override void FrameUpdate ()
	{
		// The flag is not checked here, so the trigger depends only on camera position and the
		// Excuting latch.
		if(!Excuting)
		{
			if(GameController.Instance.CurrentScene.SceneCamera.transform.localPosition.x > CameraX) 
			{
				XOK = true;
			}
		
			if(XOK)
			{
				// For example, with CameraX 100 and CameraBackX 50, the camera must first pass x
				// 100, and a later frame at x 40 starts the event.
				if(GameController.Instance.CurrentScene.SceneCamera.transform.localPosition.x < CameraBackX) 
				{
					Excuting = true;
					GameController.Instance.Lock();
					StartCoroutine(StartEvent());
				}
			}
		
		}
	}
}
