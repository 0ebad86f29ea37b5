/*
 * Marker subclass of ECEvent with no fields or behavior of its own.
 */
using UnityEngine;

public class ECCustomizeEvent : ECEvent
{
}
