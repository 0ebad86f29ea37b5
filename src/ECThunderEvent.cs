/*
 * Adds nothing to ECEvent.
 */
using UnityEngine;

public class ECThunderEvent: ECEvent
{
}
