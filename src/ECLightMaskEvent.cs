/*
 * ECEvent subclass that adds a Flash setting and has no behavior of its own.
 */
using UnityEngine;

public class ECLightMaskEvent : ECEvent
{
	public bool Flash;
}
