/*
 * Static wrapper over EasyMobile advertising that shows banner, interstitial and rewarded ads and
 * reports each outcome to analytics and statistics. Init must run once to attach the completion
 * handlers. A show call stores the caller's callback in a single static slot, mutes audio and
 * starts the ad; the matching handler later unmutes, reports the result and clears the slot. When
 * an ad is not ready, the callback gets false at once instead. The banner place is kept in a
 * static field so the IronSource banner events can tag their analytics with it.
 */
using EasyMobile;
using UnityEngine;
using Advertising = EasyMobile.Advertising;

public class GameAdManager
{
    public static bool IsShowedBanner = false;
    private static System.Action<bool> finishedRewardedCallback;
    private static System.Action<bool> finishedInterstitialCallback;
    /// <summary>
    /// Guards Init so the handlers are attached only once; a second call logs a warning and
    /// returns.
    /// </summary>
    private static bool Initialized = false;

    public static bool RewardVideoAvailable
    {
        get
        {
            return Advertising.IsRewardedAdReady();
        }
    }
    
    private static AdMobClientImpl _admobClient = Advertising.AdMobClient;

    public static void Init()
    {
        if(Initialized)
        {
            Debug.LogWarning("Tried to Init ads second time");
            return;
        }

        Advertising.InterstitialAdCompleted += InterstitialAdCompletedHandler;
        Advertising.RewardedAdCompleted += RewardedAdCompletedHandler;
        // A skipped rewarded ad goes to the failed handler, so its callback receives false.
        Advertising.RewardedAdSkipped += RewardedAdFailedHandler;

        //banner
        Advertising.IronSourceClient.OnBannerAdLoadedEvent += BannerAdLoaded;

        // Each event's delegate type decides which BannerAdLoaded and BannerAdFailed overload is
        // attached.
        Advertising.IronSourceClient.OnBannerAdLoadedFailedEvent += BannerAdFailed;

        Initialized = true;
    }

    public static void ShowBanner(string place = "battle")
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The banner is marked shown before it loads, and the place is stored first so the
            // loaded and failed handlers can report it; without internet nothing happens.
            IsShowedBanner = true;
            _currentBannerPlace = place;
            Singleton<StatisticsManager>.Instance.BannersWatched++;
            Advertising.ShowBannerAd(EasyMobile.BannerAdPosition.Bottom);
        }
    }

    public static void RemoveBanner()
    {
        Advertising.HideBannerAd();
        IsShowedBanner = false;
    }

    /// <summary>
    /// Sets the global listener volume to 0 while an ad plays; UnmuteGame restores it to 1, not to
    /// any earlier volume.
    /// </summary>
    public static void MuteGame()
    {
        AudioListener.volume = 0;
    }

    public static void UnmuteGame()
    {
        AudioListener.volume = 1;
    }

    private static string _currentBannerPlace;

    public static bool IsRewardedAdReady()
    {
        return Advertising.IsRewardedAdReady();
    }

    public static void PreloadVideos()
    {
        PreloadReward();
    }

    public static void PreloadInterstitial()
    {
        Advertising.LoadInterstitialAd();
    }

    public static void PreloadReward()
    {
        Advertising.LoadRewardedAd();
    }

    public static bool IsAdReady()
    {
        bool isRewardedAdReady = Advertising.IsRewardedAdReady();
        bool isInterstitialAdReady = Advertising.IsInterstitialAdReady();
        return isRewardedAdReady || isInterstitialAdReady;
    }

    public static void ShowVideoForReward(System.Action<bool> callback, EasyMobile.AdLocation location, string screen = "", System.Action<bool> onCancelFailWindowCallback = null)
    {
        if (IsRewardedAdReady() && Application.internetReachability != NetworkReachability.NotReachable)
        {
            // A null callback leaves whatever callback was stored earlier in the slot; a non-null
            // one replaces it.
            if (callback != null)
                finishedRewardedCallback = callback;

            MuteGame();
            Singleton<AnalyticsManager>.Instance.AdShowEvent("rewarded", screen);
            Advertising.ShowRewardedAd();
            return;
        }
        else
        {
            Singleton<AnalyticsManager>.Instance.AdUnavailableEvent("reward", screen);
            // The message window gets onCancelFailWindowCallback, and the caller's callback is
            // then called with false below.
            Singleton<GameManager>.Instance.ShowMessage("Sorry no ads".Localized(), "Reward ad is not available now".Localized(), true, onCancelFailWindowCallback);
        }

        if (callback != null)
            callback(false);
    }

    public static void ShowInterstitial(System.Action<bool> callback, EasyMobile.AdLocation location, string screen = "")
    {
        if (Advertising.IsInterstitialAdReady())
        {
            if (callback != null)
                finishedInterstitialCallback = callback;

            MuteGame();
            Singleton<AnalyticsManager>.Instance.AdShowEvent("interstitial", screen);
            Advertising.ShowInterstitialAd();
            return;
        }
        else
        {
            Singleton<AnalyticsManager>.Instance.AdUnavailableEvent("interstitial", screen);

            // The membership popup is only offered when the settings flag is on, outside the
            // editor and with internet.
            if (Singleton<GameManager>.Instance.Config.GameSettings.IsFailInterstitialVIP)
            {
                if (!ApplicationPlatform.IsEditor())
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                        Singleton<GameManager>.Instance.ShowDiamondMembershipSubscriptionPopup("fail interstitial");
                }
            }

            if (callback != null)
                callback(false);
        }
    }

    #region Callbacks

    private static void BannerAdLoaded(object sender, System.EventArgs args)
    {
        IsShowedBanner = true;
        Singleton<AnalyticsManager>.Instance.AdShowEvent("banner", _currentBannerPlace);
    }

    private static void BannerAdFailed(object sender, System.EventArgs args)
    {
        Singleton<AnalyticsManager>.Instance.AdUnavailableEvent("banner", _currentBannerPlace);
    }

    private static void BannerAdLoaded()
    {
        IsShowedBanner = true;
        Singleton<AnalyticsManager>.Instance.AdShowEvent("banner", _currentBannerPlace);
        // If the main menu screen exists when a banner loads, the banner is hidden again right
        // away.
        if (Object.FindObjectOfType<MainMenuScreen>() != null)
        {
            RemoveBanner();
        }
    }

    private static void BannerAdFailed(IronSourceError error)
    {
        Singleton<AnalyticsManager>.Instance.AdUnavailableEvent("banner", _currentBannerPlace);
    }

    private static void InterstitialAdCompletedHandler(InterstitialAdNetwork network, AdLocation location)
    {
        UnmuteGame();

        Singleton<StatisticsManager>.Instance.InterstitialWatched++;

        if (finishedInterstitialCallback != null)
        {
            // The slot is cleared after the call, so a later completion does not run the same
            // callback twice.
            finishedInterstitialCallback(true);
            finishedInterstitialCallback = null;
        }
    }
    private static void RewardedAdCompletedHandler(RewardedAdNetwork network, AdLocation location)
    {
        UnmuteGame();

        if (finishedRewardedCallback != null)
        {
            finishedRewardedCallback(true);
            finishedRewardedCallback = null;
        }
        // Counted even when no callback was waiting.
        Singleton<StatisticsManager>.Instance.RewardsReceived++;
    }

    private static void RewardedAdFailedHandler(RewardedAdNetwork network, AdLocation location)
    {
        UnmuteGame();
        if (finishedRewardedCallback != null)
        {
            finishedRewardedCallback(false);
            finishedRewardedCallback = null;
        }
    }

    #endregion
}
