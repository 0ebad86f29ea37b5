/*
 * Asset holding, by scene name, the ways out of each scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class NavigationTable : ScriptableObject
{
    public Dictionary<string, List<NavigationData>> Datas = new Dictionary<string, List<NavigationData>>();
}
