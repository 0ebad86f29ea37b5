/*
 * Pins the game layer to its parent's origin every frame, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ECGameLayer : MonoBehaviour
{
	void Update()
	{
		transform.localPosition = Vector3.zero;
	}
}
