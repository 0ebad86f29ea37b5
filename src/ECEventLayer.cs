/*
 * Keeps the layer ten units along negative z from its parent's origin every frame, in the editor
 * as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ECEventLayer : MonoBehaviour
{
	void Update()
	{
		transform.localPosition = Vector3.back * 10f;
	}
}
