/*
 * Each frame, sets volume falling linearly from 1 at the camera to 0 at maxDistance or beyond, or
 * to 0 when sound is off. Half of maxDistance gives 0.5.
 */
using UnityEngine;

public class ECMusicEffect : ECEvent
{
	public AudioSource Audio;

	protected override void FrameUpdate()
	{
		if (PlayerDatas.Instance.IsEnableSound)
		{
			float distance = (GameController.Instance.CurrentScene.SceneCamera.transform.position - base.transform.position).magnitude;
			this.Audio.volume = 1f - Mathf.Clamp01(distance / this.Audio.maxDistance);
		}
		else
		{
			this.Audio.volume = 0f;
		}
	}
}
