/*
 * Serializable record from one string to another, with two source strings, integer X and Y, a
 * direction, a quick flag and a sound.
 */
using UnityEngine;
using System;

[Serializable]
public class NavigationData
{
    public string From;
    public string To;
    public string Source;
    public int X;
    public int Y;
    public Directions Direction;
    public string Source2;
    public bool IsQuick;
    public string Sound;
}
