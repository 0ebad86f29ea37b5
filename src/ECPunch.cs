/*
 * Settings for a punch effect: style type, duration and amount.
 */
using UnityEngine;

public class ECPunch : MonoBehaviour
{
	public ECStyleTypes Type;
	public float Duration;
	public Vector3 Amount;
}
