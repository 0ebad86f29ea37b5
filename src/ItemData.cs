/*
 * Serializable item record holding an ID, two From and two To strings, a flag and two booleans.
 */
using UnityEngine;
using System;

[Serializable]
public class ItemData
{
    public string ItemID;
    public string FromA;
    public string FromB;
    public string ToA;
    public string ToB;
    public string Flag;

    public bool Back;
	public bool Smart;
	
}
