// Stand-ins for the two ad SDKs: an ad service isn't rebuilt here. OneWaySDK (MeltetiaAdManager's)
// is ready once initialised; its rewarded video is watched to the end by the viewer, and an
// interstitial is printed. GoogleAdmobManager (the AdMob side) plays no video, so none completes.
using System;

public static class OneWaySDK
{
    static bool _Configured, _RewardedReady, _InterstitialReady;

    public static event Action onRewardedAdReadyEvent;
    public static event Action<string> onRewardedAdShowEvent;
#pragma warning disable CS0414 // the viewer never clicks the ad
    public static event Action<string> onRewardedAdClickEvent;
#pragma warning restore CS0414
    public static event Action<string, string> onRewardedAdCloseEvent;

    public static void configure(string publishId, string appId) { _Configured = true; }
    public static void initRewardedAd()
    {
        _RewardedReady = _Configured;
        if (_RewardedReady) onRewardedAdReadyEvent?.Invoke();
    }
    public static void initInterstitialAd() { _InterstitialReady = _Configured; }
    public static bool isRewardedAdReady() { return _RewardedReady; }
    public static bool isInterstitialAdReady() { return _InterstitialReady; }

    public static void showRewardedAd(string tag)
    {
        Console.WriteLine("[ad] rewarded video " + tag + " watched to the end");
        onRewardedAdShowEvent?.Invoke(tag);
        onRewardedAdCloseEvent?.Invoke(tag, "COMPLETED");
    }

    public static void showInterstitialAd(bool isMuted, string tag)
    {
        Console.WriteLine("[ad] interstitial " + tag);
    }

    /// <summary>Back to before configure, with no listeners.</summary>
    public static void Reset()
    {
        _Configured = _RewardedReady = _InterstitialReady = false;
        onRewardedAdReadyEvent = null;
        onRewardedAdShowEvent = null;
        onRewardedAdClickEvent = null;
        onRewardedAdCloseEvent = null;
    }
}

public class GoogleAdmobManager
{
    static GoogleAdmobManager _Instance;
    public static GoogleAdmobManager Instance { get { return _Instance ?? (_Instance = new GoogleAdmobManager()); } }

    public bool GetIsCompleteVideo(string tag) { return false; }
    public void ClearCompleteVideo() { }
}
