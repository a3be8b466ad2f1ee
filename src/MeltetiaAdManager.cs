/*
 * Wraps the OneWaySDK rewarded and interstitial ads behind a scene singleton. Start configures the
 * SDK, initialises both ad kinds and subscribes logging handlers. When a rewarded ad closes with
 * state "COMPLETED", its tag is stored in RewardTag. Other components poll RewardTag, grant their
 * reward when it matches their own tag, then call ClearTag so that the reward is not granted
 * again.
 */
using UnityEngine;
public class MeltetiaAdManager : MonoBehaviour {
    public static bool OneWayTime = true;
    public string RewardTag = string.Empty;
    private static MeltetiaAdManager _Instance;
    public static MeltetiaAdManager Instance {
        get {
            // Looked up in the scene on first use; stays null if no MeltetiaAdManager exists.
            if (_Instance == null) {
                _Instance = FindObjectOfType<MeltetiaAdManager>();
            }
            return _Instance;
        }
    }
    void Start() {
        OneWaySDK.configure("PublishID_iOS", "YOUR_ONEWAY_APP_ID");
        OneWaySDK.initRewardedAd();
        OneWaySDK.initInterstitialAd();
        OneWaySDK.onRewardedAdReadyEvent += () => {
            Debug.Log("OneWaySDK RewardedAd Ready");
        };
        OneWaySDK.onRewardedAdShowEvent += (tag) => {
            Debug.Log("OneWaySDK RewardedAd Show for tag: " + tag);
        };
        OneWaySDK.onRewardedAdClickEvent += (tag) => {
            Debug.Log("OneWaySDK RewardedAd Click for tag: " + tag);
        };
        OneWaySDK.onRewardedAdCloseEvent += (tag, state) => {
            Debug.Log("OneWaySDK RewardedAd Close for tag: " + tag + " state is: " + state);
            // Only "COMPLETED" records a reward; a skipped, unknown or other state leaves
            // RewardTag unchanged.
            switch (state) {
                default:
                case "UNKNOWN":
                    break;
                case "COMPLETED":
                    CompleteVideo(tag);
                    break;
                case "SKIPPED":
                    break;
            }
        };
    }
    public void ShowInter(string tag) {
        // If no interstitial is ready the request is dropped silently and is not retried.
        if (OneWaySDK.isInterstitialAdReady()) {
            OneWaySDK.showInterstitialAd(true, tag);
        }
    }
    public void ShowVideo(string tag) {
        // If no rewarded ad is ready nothing is shown, so RewardTag never gets set for this tag.
        if (OneWaySDK.isRewardedAdReady()) {
            OneWaySDK.showRewardedAd(tag);
        }
    }
    public void CompleteVideo(string tag) {
        // Overwrites any earlier unclaimed tag, so only one pending reward is held at a time.
        RewardTag = tag;
    }
    public void ClearTag() {
        RewardTag = string.Empty;
    }
}
