/*
 * At start, tints this object's MeshRenderer material with _Color, white by default.
 */
using UnityEngine;

public class MeshDefaultColor : MonoBehaviour
{
    public Color _Color = Color.white;

    // Use this for initialization
    void Start()
    {
        GetComponent<MeshRenderer>().material.color = _Color;
    }
}
