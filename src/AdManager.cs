using System;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Persistent ad singleton: Unity Ads and AdMob reward videos, AdMob and Unity interstitials and
/// the AdMob banner. The AdMob interstitial and reward video are loaded at start and again after
/// each is shown.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instance = null;

    public delegate void ChangeAdvertiseAction(bool isPossible);
    public event ChangeAdvertiseAction ChangeAdvertise;

    public string rewardVideoZoneId = "rewardedVideo";

    private const string unityGameId = "1234567";
    private const string interstitialZoneId = "video";

    // Google's published AdMob test units.
    private const string admobBannerId = "ca-app-pub-3940256099942544/6300978111";
    private const string admobInterstitialId = "ca-app-pub-3940256099942544/1033173712";
    private const string admobRewardVideoId = "ca-app-pub-3940256099942544/5224354917";

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    // The options of the AdMob reward video being shown, and whether it rewarded the user.
    private ShowOptions rewardVideoOptions;
    private bool isRewarded;

    private void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        // Set up here, not in Start: GameManager checks the banner on the first scene load.
        Advertisement.Initialize(unityGameId);

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

        RequestInterstitial();
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// Tells the listeners whether a reward video can be shown now, from Unity Ads or AdMob.
    /// </summary>
    public void CheckAd()
    {
        bool isPossible = Advertisement.IsReady(rewardVideoZoneId) || rewardBasedVideo.IsLoaded();

        if (ChangeAdvertise != null)
            ChangeAdvertise(isPossible);
    }

    #region Banner
    /// <summary>
    /// Key owners see no ads, so the banner is hidden for them and shown for everyone else.
    /// </summary>
    public void CheckBanner()
    {
        if (PurchaseManager.Purchaser.instance.isSilverKey || PurchaseManager.Purchaser.instance.isGoldKey)
        {
            if (bannerView != null)
                bannerView.Hide();
        }
        else
        {
            if (bannerView == null)
                RequestAndLoadBanner();
            else
                bannerView.Show();
        }
    }

    public void RequestAndLoadBanner()
    {
        if (bannerView != null)
            bannerView.Destroy();

        bannerView = new BannerView(admobBannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }
    #endregion Banner

    #region Interstitial
    private void RequestInterstitial()
    {
        // An interstitial shows once, so each load uses a new one.
        if (interstitial != null)
            interstitial.Destroy();

        interstitial = new InterstitialAd(admobInterstitialId);
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowAdmobInterStitial()
    {
        if (interstitial.IsLoaded())
            interstitial.Show();
    }

    public void ShowUnityInterStitial()
    {
        if (Advertisement.IsReady(interstitialZoneId))
            Advertisement.Show(interstitialZoneId);
    }

    private void HandleInterstitialClosed(object sender, EventArgs args)
    {
        RequestInterstitial();
    }
    #endregion Interstitial

    #region RewardVideo
    private void RequestRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), admobRewardVideoId);
    }

    /// <summary>
    /// Shows the AdMob reward video and reports its end to options.resultCallback: Finished when
    /// rewarded, Skipped when closed without the reward, Failed when no video is loaded.
    /// </summary>
    public void ShowAdmobRewardVideo(ShowOptions options)
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardVideoOptions = options;
            isRewarded = false;
            rewardBasedVideo.Show();
        }
        else
        {
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Failed);
        }
    }

    private void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
        isRewarded = true;
    }

    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        ShowOptions options = rewardVideoOptions;
        rewardVideoOptions = null;

        RequestRewardBasedVideo();

        if (options != null && options.resultCallback != null)
            options.resultCallback(isRewarded ? ShowResult.Finished : ShowResult.Skipped);
    }
    #endregion RewardVideo
}
