/*
 * Style settings for a move between two positions over a duration.
 */
using UnityEngine;

public class ECMove : ECStyle
{
    public Vector2 From;
    public Vector2 To;
    public bool Scene;
    public float Duration;
}
