/*
 * Serializable record pairing a flag and status with a type, target flag, target status and
 * parameter.
 */
using UnityEngine;
using System;

[Serializable]
public class TriggerData
{
    public string Flag;
    public int Status;
    public string Type;
    public string TargetFlag;
    public int TargetStatus;
    public string Parameter;
}
