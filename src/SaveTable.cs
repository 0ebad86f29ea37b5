/*
 * ScriptableObject asset holding a list of save entries, created with an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveTable : ScriptableObject
{
    public List<SaveData> Datas = new List<SaveData>();
}
