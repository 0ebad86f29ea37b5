/*
 * ECEvent subclass that carries a percentage value and has no behavior of its own.
 */
using UnityEngine;

public class ECBatteryEvent : ECEvent
{
	public float Percent;
}
