/*
 * Runs a one-shot scare that starts on the first FrameUpdate with no sub GUI showing.
 */
using System.Collections;
using UnityEngine;

public class ECInfirmaryGirl : ECEvent
{
	public bool Excuting;

	public SpriteRenderer Sprite;

	public SpriteRenderer SpriteEye;

	protected override void Startup()
	{
		base.Startup();
		this.Sprite.gameObject.SetActive(false);
	}

	protected override void FrameUpdate()
	{
		// Excuting is set before the coroutine starts, so later frames never start it again.
		if (!this.Excuting && !Singleton<GUIGroup>.Instance.IsSubShowed)
		{
			this.Excuting = true;
			base.StartCoroutine(this.EventCoroutine());
		}
	}

	private IEnumerator EventCoroutine()
	{
		Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);
		// Events, input and the HUD stay blocked until the end, apart from the movement gap below.
		GameController.Instance.LockEvent();
		GameController.Instance.Lock();
		this.Sprite.color = new Color(1f, 1f, 1f, 1f);
		this.Sprite.gameObject.SetActive(true);
		GameManager.Sound.PlaySE(Sounds.se_shock2);
		// Pans the scene camera to local (-450, 0, -1000) over one second. The 1.1 s wait lets the
		// pan finish first.
		iTween.MoveTo(GameController.Instance.CurrentScene.SceneCamera.gameObject, iTween.Hash(new object[]
		{
			"position",
			new Vector3(-450f, 0f, -1000f),
			"time",
			1,
			"islocal",
			true
		}));
		yield return new WaitForSeconds(1.1f);
		// Shakes grow 5, 10, 15 for 0.5 s each, spaced 0.6 s apart, then 20 for 2 s.
		Singleton<EffectController>.Instance.ShakeSceneCamera(new Vector3(5f, 5f, 0f), 0.5f);
		yield return new WaitForSeconds(0.6f);
		Singleton<EffectController>.Instance.ShakeSceneCamera(new Vector3(10f, 10f, 0f), 0.5f);
		yield return new WaitForSeconds(0.6f);
		Singleton<EffectController>.Instance.ShakeSceneCamera(new Vector3(15f, 15f, 0f), 0.5f);
		yield return new WaitForSeconds(0.6f);
		Singleton<EffectController>.Instance.ShakeSceneCamera(new Vector3(20f, 20f, 0f), 2f);
		yield return new WaitForSeconds(2f);
		// Growth, the 100-unit drop and the fade run together. The fade ends after 1 s, while the
		// scale and move take 2 s.
		iTween.ScaleTo(this.Sprite.gameObject, iTween.Hash(new object[]
		{
			"scale",
			Vector3.one * 2f,
			"time",
			2
		}));
		iTween.MoveAdd(this.Sprite.gameObject, iTween.Hash(new object[]
		{
			"y",
			-100,
			"time",
			2
		}));
		ObjectExtends.ColorTo(this.Sprite, new Color(1f, 1f, 1f, 0f), 1f);
		yield return new WaitForSeconds(1f);
		// Only input is released for 7 seconds; events stay locked and the HUD stays hidden.
		GameController.Instance.UnLock();
		yield return new WaitForSeconds(7f);
		GameController.Instance.Lock();
		// The eye starts at the camera's x, at y -500 and at the girl sprite's z, then rises to
		// the camera's y in 0.5 s.
		Vector3 eyePosition = new Vector3(GameController.Instance.CurrentScene.SceneCamera.transform.position.x, GameController.Instance.CurrentScene.SceneCamera.transform.position.y, this.Sprite.transform.position.z);
		eyePosition.y = -500f;
		this.SpriteEye.transform.position = eyePosition;
		this.SpriteEye.gameObject.SetActive(true);
		Singleton<EffectController>.Instance.ShakeSceneCamera();
		GameManager.Sound.PlaySE(Sounds.se_shock);
		GameManager.Sound.Vibrate();
		iTween.MoveTo(this.SpriteEye.gameObject, iTween.Hash(new object[]
		{
			"y",
			GameController.Instance.CurrentScene.SceneCamera.transform.position.y,
			"time",
			0.5f
		}));
		yield return new WaitForSeconds(0.5f);
		FlagManager.Instance.SetFlagStatus(ECEventFlags.infirmary_block_3, EventFlagStatus.First, true);
		yield return new WaitForSeconds(1f);
		ObjectExtends.ColorTo(this.SpriteEye, new Color(1f, 1f, 1f, 0f), 1f);
		yield return new WaitForSeconds(1f);
		yield return new WaitForSeconds(3f);
		GameController.Instance.UnLock();
		// Hiding its own flag last keeps the scare from repeating.
		FlagManager.Instance.SetFlagStatus(this.Flag, EventFlagStatus.Hidden, true, true);
		Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(true);
		GameController.Instance.UnLockEvent();
		yield break;
	}
}
