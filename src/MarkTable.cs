/*
 * ScriptableObject asset holding a list of mark entries, created with an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MarkTable : ScriptableObject
{
	public List<MarkData> Datas = new List<MarkData>();
}
