/*
 * Playback settings for a music file: looping, delay, interval and fade times.
 */
using UnityEngine;

public class ECMusic : MonoBehaviour
{
	public Object File;
	public bool Loop = false;
	public float Delay = 0f;
	public float Interval;
	public float FadeIn = 0f;
	public float FadeOut = 0f;
}
