/*
 * Limits a corridor event to taps made from one cell (X, Y; -1 for any) while facing Direction.
 */
using UnityEngine;

public class CheckNavigation : MonoBehaviour
{
    public int X = -1;
    public int Y = -1;
    public Directions Direction;
}
