/*
 * Asset holding the hints in the order the hint list shows them.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintTable : ScriptableObject
{
    public List<HintData> ListDatas = new List<HintData>();
}
