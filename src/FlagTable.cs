/*
 * Asset holding flag names with integer statuses, the int type that FlagManager reports.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FlagTable : ScriptableObject
{
    public List<FlagData> Datas = new List<FlagData>();
}

[Serializable]
public class FlagData
{
    public string Flag;

    public int Status;
}
