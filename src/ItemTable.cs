/*
 * Asset holding the items by ItemID.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemTable : ScriptableObject
{
    public Dictionary<string, ItemData> Datas = new Dictionary<string, ItemData>();
}
