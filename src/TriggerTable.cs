/*
 * Asset holding the trigger rows by the flag that fires them: when Flag reaches Status, TargetFlag
 * takes TargetStatus.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerTable : ScriptableObject
{
    public Dictionary<string, List<TriggerData>> Datas = new Dictionary<string, List<TriggerData>>();
}
