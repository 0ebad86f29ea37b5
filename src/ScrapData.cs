/*
 * Serializable entry pairing a string ID with background and Smart strings.
 */
using UnityEngine;
using System;

[Serializable]
public class ScrapData
{
	public string ID;
	public string Background;
	public string Smart;
}
