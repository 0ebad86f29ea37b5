/*
 * Serializable entry pairing a string ID with a string Type.
 */
using UnityEngine;
using System;

[Serializable]
public class MarkData
{
	public string ID;
	public string Type;
}
