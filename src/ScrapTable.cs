/*
 * ScriptableObject asset holding a list of scrap entries, created with an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrapTable : ScriptableObject
{
	public List<ScrapData> Datas = new List<ScrapData>();
}
