using UnityEngine;

public class ECPerfabLoaderEvent : ECEvent {

	public GameObject Prefab;

	public override void Initialize()
	{
		base.Initialize ();

		var obj = GameManager.Instantiate (Prefab);
		obj.transform.SetParent(this.transform);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
	}
}
