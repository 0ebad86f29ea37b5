/*
 * Inspector-edited entry for one possible scare: its type, the scene names to skip, its spawn
 * chance and its prefab path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HorrorProductionData
{
	public HorrorProductionTypes Type;
	public List<string> IgnoreScenes;
	[RangeAttribute(1, 99)]
	public int ProduceRate;
	public string Prefab;
}
