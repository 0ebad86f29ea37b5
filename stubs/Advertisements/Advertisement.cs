// Stand-in for Unity Ads (UnityEngine.Advertisements, the legacy API): a video is ready once initialized, and showing it reports it watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            Console.WriteLine("[Ads] Initialize " + gameId + (testMode ? " (test mode)" : ""));
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("[Ads] Show " + (placementId ?? "default placement"));
            showOptions?.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
