/*
 * Reacts to flag-change notifications instead of polling. When the flag is First, a coroutine
 * waits out any open sub GUI, locks input, then pops a sprite in front of the camera with scale
 * shake, shock sound, vibration and camera shake. It then fades the sprite out and hides the flag.
 */
using UnityEngine;
using System.Collections;

public class ECClass33CheckEvent : ECEvent {

	public bool Executing = false;
	public SpriteRenderer Sprite;

	public override void OnFlagChanged (object flagName)
	{
		base.OnFlagChanged (flagName);

		if(FlagManager.Instance.GetFlagStatus(Flag) == EventFlagStatus.First && !Executing)
		{
			Executing = true;
			StartCoroutine(StartEvent());
		}
	}

	private IEnumerator StartEvent()
	{
		yield return new WaitForSeconds(1.0f);
		// After the first 1 s delay this rechecks every 0.1 s, so the shock never starts while a
		// sub screen is showing.
		while(GUIGroup.Instance.IsSubShowed)
		{
			yield return new WaitForSeconds(0.1f);
		}
		GameController.Instance.Lock();
		// The sprite takes the camera's world position, then its local z is set to 0 and its local
		// y raised by 60.
		Sprite.transform.position = GameController.Instance.CurrentScene.SceneCamera.transform.position;
		Sprite.transform.SetLocalZ(0.0f);
		Sprite.transform.SetLocalY(Sprite.transform.localPosition.y + 60.0f);
		Sprite.gameObject.SetActive(true);
		iTween.ShakeScale(Sprite.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.2f, 1.0f), "time",1));
		GameManager.Sound.Vibrate();
		GameManager.Sound.PlaySE(Sounds.se_shock);
		EffectController.Instance.ShakeSceneCamera();
		yield return new WaitForSeconds(2.0f);
		Sprite.ColorTo(new Color(1,1,1,0),2.0f);
		yield return new WaitForSeconds(2.0f);
		// Executing is never reset, so later flag changes cannot restart the scene even if the
		// flag returns to First.
		FlagManager.Instance.SetFlagStatus(Flag, EventFlagStatus.Hidden, true, true);
		GameController.Instance.UnLock();
		yield break;
	}
}
