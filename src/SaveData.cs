/*
 * Serializable entry naming a flag and its type, with default and current values as strings.
 */
using UnityEngine;
using System;

[Serializable]
public class SaveData
{
    public string Flag;
    public string Type;
    public string DefaultValue;
    public string Value;
}
