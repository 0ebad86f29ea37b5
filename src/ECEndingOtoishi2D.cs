/*
 * Plays a scripted ending in a 2D scene. Initialize starts a coroutine that locks input and UI,
 * flickers the scene light, shows text and plays corpse animations with a looping sound. It then
 * hands control back until a flag turns Hidden and the scrap detail panel closes. After that it
 * flickers the light again, writes a navigation position and a save step, and jumps to another
 * scene. Update hides the HUD on every frame while the GUI group exists.
 */
using System;
using System.Collections;
using UnityEngine;

public class ECEndingOtoishi2D : ECEvent
{
	public Animation Corpse;

	protected override void Update()
	{
		base.Update();
		if (Singleton<GUIGroup>.Instance != null)
		{
			Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);
		}
	}

	public override void Initialize()
	{
		base.Initialize();
		base.StartCoroutine(this.EventCoroutine());
	}

	private IEnumerator EventCoroutine()
	{
		GameController.Instance.Lock();
		GameController.Instance.LockUI();
		LightController lc = GameController.Instance.CurrentScene.SceneCamera.GetComponent<LightController>();
		// The mask's collider is turned off, and its child sprite (inactive ones included) is
		// tinted black, so the mask shows as darkness while the light is off.
		lc.MaskObject.GetComponent<BoxCollider2D>().enabled = false;
		lc.MaskObject.GetComponentInChildren<tk2dBaseSprite>(true).color = Color.black;
		this.SetLightOn(lc, false);
		yield return new WaitForSeconds(2f);
		// The int overload excludes its maximum, so count is 5 to 9; the second flicker loop
		// reuses the same count.
		int count = UnityEngine.Random.Range(5, 10);
		int i = 0;
		while (i < count)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
			this.SetLightOn(lc, true);
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
			this.SetLightOn(lc, false);
			i++;
		}
		this.SetLightOn(lc, true);
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_A_03);
		yield return new WaitForSeconds(3f);
		this.Corpse.Play("CorpseDown");
		GameManager.Sound.PlaySE(Sounds.se_shock3);
		GameManager.Sound.PlayLoopSE(Sounds.se_himo);
		yield return new WaitForSeconds(1f);
		this.Corpse.Play("CorpseShake");
		yield return new WaitForSeconds(3f);
		NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_B1_END_A_04);
		// Movement and events are released here, but the UI stays locked until the flag below
		// turns Hidden.
		GameController.Instance.UnLock();
		GameController.Instance.UnLockEvent();
		while (FlagManager.Instance.GetFlagStatus(ECEventFlags.b1_scrap_otodead) != EventFlagStatus.Hidden)
		{
			yield return new WaitForSeconds(1f);
		}
		GameManager.Sound.StopLoopSE();
		GameController.Instance.UnLockUI();
		yield return new WaitForSeconds(1f);
		// Polls once a second until the scrap detail panel closes.
		while (Singleton<GUIGroup>.Instance.ScrapDetail.gameObject.activeInHierarchy)
		{
			yield return new WaitForSeconds(1f);
		}
		GameController.Instance.LockUI();
		GameController.Instance.LockEvent();
		i = 0;
		while (i < count)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
			this.SetLightOn(lc, true);
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
			this.SetLightOn(lc, false);
			i++;
		}
		yield return new WaitForSeconds(5f);
		// Stores floor 4 at (0, 2) facing right and saves step 1 under EndingOtoishiStep before
		// jumping to floorb1.
		Singleton<Navigation>.Instance.CurrentX = 0;
		Singleton<Navigation>.Instance.CurrentY = 2;
		Singleton<Navigation>.Instance.CurrentDirection = Directions.Right;
		Singleton<Navigation>.Instance.CurrentFloor = 4;
		Persistence.SetValue(SaveKeys.EndingOtoishiStep, 1);
		Persistence.Save();
		ECEndingOtoishi.QuickGoto("floorb1");
		yield break;
	}

	/// <summary>
	/// The light and the mask are always set to opposite states.
	/// </summary>
	private void SetLightOn(LightController lc, bool on)
	{
		lc.LightObject.SetActive(on);
		lc.MaskObject.SetActive(!on);
	}
}
