/*
 * When played, shakes the HUD's bag by 5 units in x and y for one second, then destroys itself.
 */
using System;
using UnityEngine;

public class ECGhostShakeBag : HorrorProduction
{
	public override void Play()
	{
		Transform bag = Singleton<GUIGroup>.Instance.HUD.transform.Find("Foreground/TopRight/Bag");
		iTween.ShakePosition(bag.gameObject, iTween.Hash(new object[]
		{
			"amount",
			new Vector3(5f, 5f, 0f),
			"time",
			1
		}));
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
