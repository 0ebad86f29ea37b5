/*
 * Style settings for a fade: the from and to values, duration, loop mode and delay.
 */
using UnityEngine;

public class ECFade : ECStyle
{
	public int From;
    public int To;
	public float Duration;
    public LoopTypes Loop;
	public float Delay;
}
