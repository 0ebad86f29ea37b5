/*
 * Detail view type that inherits all ECDetailEventData behavior unchanged.
 */
using UnityEngine;

public class ECGame : ECDetailEventData
{
}
