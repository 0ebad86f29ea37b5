/*
 * Pins the foreground layer to its parent's origin every frame, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ECForegroundLayer : MonoBehaviour
{
	public Vector2 Size;

	void Update()
	{
		transform.localPosition = Vector3.zero;
	}
}
