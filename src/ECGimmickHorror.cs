/*
 * Runs once from Start. After a random delay between MinTime and MaxTime, it shows the sprite at
 * its parent's origin and grows it to scale 2 over a second. The reveal comes with a shock sound,
 * UI shake and vibration. It then fades the sprite out over 2 seconds and hides it.
 */
using System;
using System.Collections;
using UnityEngine;

public class ECGimmickHorror : MonoBehaviour
{
	public SpriteRenderer Sprite;

	public float MinTime;

	public float MaxTime;

	private void Start()
	{
		base.StartCoroutine(this.HorrorCoroutine());
	}

	private IEnumerator HorrorCoroutine()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(this.MinTime, this.MaxTime));
		this.Sprite.gameObject.SetActive(true);
		this.Sprite.transform.localPosition = Vector3.zero;
		iTween.ScaleTo(this.Sprite.gameObject, Vector3.one * 2f, 1f);
		GameManager.Sound.PlaySE(Sounds.se_shock);
		Singleton<EffectController>.Instance.ShakeUICamera();
		GameManager.Sound.Vibrate();
		yield return new WaitForSeconds(1f);
		ObjectExtends.ColorTo(this.Sprite, new Color(1f, 1f, 1f, 0f), 2f);
		yield return new WaitForSeconds(2f);
		this.Sprite.gameObject.SetActive(false);
		yield break;
	}
}
