/*
 * Behaves exactly as ECSilverlightEvent, under its own type.
 */
using UnityEngine;

public class ECSilverlightMarkEvent : ECSilverlightEvent
{
}
