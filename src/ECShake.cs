/*
 * Holds shake settings only (style type, scene flag, duration and amount), with no behaviour.
 */
using UnityEngine;

public class ECShake: MonoBehaviour
{
    public ECStyleTypes Type;

    public bool Scene;

    public float Duration;

    public Vector3 Amount;
}
