/*
 * Pins the music container to its parent's origin every frame, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ECMusics : MonoBehaviour {

	void Update()
	{
		transform.localPosition = Vector3.zero;
	}
}
