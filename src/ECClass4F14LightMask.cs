/*
 * A touch handler that reports every touch as handled and does nothing else.
 */
using UnityEngine;

public class ECClass4F14LightMask : ECTouchEvent {

	public override bool OnTouch ()
	{
		return true;
	}
}
