/*
 * Pins the event data object to its parent's origin every frame, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ECEventData : MonoBehaviour
{
    void Update()
    {
		transform.localPosition = Vector3.zero;
    }
}
