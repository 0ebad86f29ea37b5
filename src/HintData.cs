/*
 * Serializable record pairing a scene, flag and hint ID with an integer price.
 */
using UnityEngine;
using System;

[Serializable]
public class HintData
{
    public string Scene;
    public string Flag;
    public string HintID;
    public int Price;

}
