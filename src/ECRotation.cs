/*
 * Style settings for a rotation between two angles, with duration and loop mode.
 */
using UnityEngine;

public class ECRotation : ECStyle
{
	public float From;
	public float To;
	public float Duration;
	public LoopTypes Loop;
}
