/*
 * Touch event with customize-mark and flash settings but no overridden behavior.
 */
using UnityEngine;

public class ECLightSwitchEvent : ECTouchEvent
{
	public bool IsCustomizeMark;
    public bool Flash;
}
