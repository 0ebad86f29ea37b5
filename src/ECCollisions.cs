/*
 * Pins the collisions container to its parent's origin every frame, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ECCollisions : MonoBehaviour
{
	void Update()
	{
		transform.localPosition = Vector3.zero;
	}
}
