// Stand-in support: resets the static state of the service plugin stand-ins (the engine stand-in calls it from Engine.Reset).
namespace UnityEngine
{
    internal static class PluginStandIns
    {
        internal static void ResetAll()
        {
            Advertisements.Advertisement.initialized = false;
            Advertisements.AdsStandIn.unityAdsReady = true;
            global::GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            Purchasing.StoreStandIn.Reset();
            global::GooglePlayGames.PlayGamesPlatform.Reset();
            global::Assets.SimpleAndroidNotifications.NotificationManager.scheduled.Clear();
        }
    }
}
