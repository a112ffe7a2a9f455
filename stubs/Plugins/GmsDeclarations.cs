// Stand-in for the Play Services and AdMob types that src/'s plugin fragments name: bare declarations only.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }

    public class Status
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
