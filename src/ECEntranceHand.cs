/*
 * Hides a hand sprite on wake. On each enable, until it has shown once in this run, it has a
 * 9-in-20 chance (11 to 19 of 0 to 19) to appear with a shock sound and UI shake, then fade out
 * over 2 seconds.
 */
using System;
using UnityEngine;

public class ECEntranceHand : MonoBehaviour
{
	public SpriteRenderer Sprite;

	public static bool IsECEntranceHandShowed;

	private void Awake()
	{
		this.Sprite.gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		if (!ECEntranceHand.IsECEntranceHandShowed && UnityEngine.Random.Range(0, 20) > 10)
		{
			ECEntranceHand.IsECEntranceHandShowed = true;
			this.Sprite.gameObject.SetActive(true);
			GameManager.Sound.PlaySE(Sounds.se_shock);
			Singleton<EffectController>.Instance.ShakeUICamera();
			ObjectExtends.ColorTo(this.Sprite, new Color(1f, 1f, 1f, 0f), 2f);
		}
	}
}
