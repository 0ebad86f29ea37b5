/*
 * Frees memory on demand: both methods force a garbage collection and then ask Unity to unload
 * unreferenced assets, and DidReceiveMemoryWarning logs the incoming message first.
 */
using System;
using UnityEngine;
using Consts;

public class MemoryWarningReciever : Singleton<MemoryWarningReciever>
{
    public void DidReceiveMemoryWarning(string message)
    {
        Debug.Log("メモリやばいってよ:" + message);
        Debug.Log("GCするよ");
        GC.Collect();
        Debug.Log("使ってなさそうなアセットを開放するよ");
        Resources.UnloadUnusedAssets();
    }

    public void Collect()
    {
        GC.Collect();
        Resources.UnloadUnusedAssets();
    }
}
