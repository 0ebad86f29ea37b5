/*
 * Serializable list of frames with a delay value; no behaviour here.
 */
using UnityEngine;

[System.Serializable]
public class CCAnimation
{
    public Object[] Frames;

    public float Delay;
}
