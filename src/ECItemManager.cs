/*
 * Inspector-editable list of item entries, each identified by a string key.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECItemManager : MonoBehaviour
{
    public List<ECItem> Items;
}

[System.Serializable]
public class ECItem
{
    public string Key;
}
