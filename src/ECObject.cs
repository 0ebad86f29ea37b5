/*
 * Holds an event status and tag, and pins itself to its parent's origin every frame, in the editor
 * as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ECObject : MonoBehaviour
{
    public ECEventStatus Status;
	public int Tag;

	void Update()
	{
		transform.localPosition = Vector3.zero;
	}
}
