/*
 * On the first Play, spawns EmitCount running ghost mice 0.1 s apart, but only once the photo
 * scrap flag has left Initlize.
 */
using System;
using System.Collections;
using UnityEngine;

public class ECMouseEmitter : HorrorProduction
{
	public ECGhostMouse MousePrefab;

	public bool Executing;

	public Vector3 Direction;

	public int EmitCount = 1;

	public override void Play()
	{
		base.Play();
		// Executing is set even when the flag check fails, so a later Play never emits.
		if (!this.Executing)
		{
			this.Executing = true;
			int flagStatus = FlagManager.Instance.GetFlagStatus(ECEventFlags.LK_SCRAP_ONOPHOTO);
			if (flagStatus != EventFlagStatus.Initlize)
			{
				base.StartCoroutine(this.EmitCoroutine());
			}
		}
	}

	private IEnumerator EmitCoroutine()
	{
		int i = 0;
		while (i < this.EmitCount)
		{
			ECGhostMouse mouse = GameManager.Instantiate<ECGhostMouse>(this.MousePrefab);
			mouse.Direction = this.Direction;
			mouse.Run();
			mouse.transform.SetParent(base.transform);
			// The int overload gives offsets from -100 to 99 on x and z under this emitter.
			mouse.transform.localPosition = new Vector3(UnityEngine.Random.Range(-100, 100), 0f, UnityEngine.Random.Range(-100, 100));
			yield return new WaitForSeconds(0.1f);
			i++;
		}
		yield break;
	}
}
