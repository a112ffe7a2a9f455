// Stand-in for the Unity Ads plugin (UnityEngine.Advertisements): videos are ready once initialised and a shown video reports Finished.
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
        internal static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
            Console.WriteLine("[Ads] Unity Ads initialised: game " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return initialized && AdsStandIn.unityAdsReady;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Console.WriteLine("[Ads] Unity Ads video '" + placementId + "' shown: " + result);
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }

    /// <summary>
    /// Test-only switch: false makes Unity Ads report no video ready (default true).
    /// </summary>
    public static class AdsStandIn
    {
        public static bool unityAdsReady = true;
    }
}
