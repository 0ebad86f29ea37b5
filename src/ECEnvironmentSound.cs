/*
 * Loops forever, waiting 120 to 299 whole seconds, then plays a random clip by name unless the
 * current scene's name is in InvalidScenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ECEnvironmentSound : MonoBehaviour
{
	public AudioClip[] Clips;

	public List<string> InvalidScenes;

	private void Start()
	{
		base.StartCoroutine(this.SoundCoroutine());
	}

	private IEnumerator SoundCoroutine()
	{
		for (;;)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(120, 300));
			// The scene is checked after each wait, so changing scenes during a wait is handled.
			if (GameController.Instance != null && GameController.Instance.CurrentScene != null && !this.InvalidScenes.Contains(GameController.Instance.CurrentScene.name))
			{
				GameManager.Sound.PlaySE(this.Clips[UnityEngine.Random.Range(0, this.Clips.Length)].name);
			}
		}
	}
}
