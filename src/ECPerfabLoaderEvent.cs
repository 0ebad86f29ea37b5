/*
 * On initialize, instantiates Prefab as a child of this event and zeroes its local position and
 * rotation, so the copy follows this object's transform.
 */
using UnityEngine;

public class ECPerfabLoaderEvent : ECEvent {

	public GameObject Prefab;

	public override void Initialize()
	{
		base.Initialize ();

		var instance = GameManager.Instantiate (Prefab);
		instance.transform.SetParent(this.transform);
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localRotation = Quaternion.identity;
	}
}
