/*
 * Style settings for scaling between two sizes, with duration and loop mode.
 */
using UnityEngine;

public class ECScale : ECStyle
{
    public Vector2 From;
    public Vector2 To;
    public bool Scene;
	public float Duration;
    public LoopTypes Loop;
}
