// Stand-in for EasyMobile's advertising: ads are ready once loaded and complete when shown.
using System;
using UnityEngine;

namespace EasyMobile
{
    public static class Advertising
    {
        private static readonly AdMobClientImpl _adMobClient = new AdMobClientImpl();
        private static readonly IronSourceClientImpl _ironSourceClient = new IronSourceClientImpl();

        // Loaded and not shown yet; an ad loads only when online.
        private static bool _interstitialReady;
        private static bool _rewardedReady;

        public static event Action<InterstitialAdNetwork, AdLocation> InterstitialAdCompleted;
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdSkipped;

        public static AdMobClientImpl AdMobClient
        {
            get { return _adMobClient; }
        }

        public static IronSourceClientImpl IronSourceClient
        {
            get { return _ironSourceClient; }
        }

        // Host side: a new run of the app has no ad loaded; the handlers stay, as the game
        // subscribes them once.
        internal static void Reset()
        {
            _interstitialReady = _rewardedReady = false;
        }

        public static void ShowBannerAd(BannerAdPosition position)
        {
            Debug.Log("Advertising.ShowBannerAd " + position);
            // The banner reports loaded at once, even when offline, and
            // OnBannerAdLoadedFailedEvent is never raised, whereas a real banner loads
            // asynchronously and can fail.
            _ironSourceClient.BannerLoaded();
        }

        public static void HideBannerAd()
        {
            Debug.Log("Advertising.HideBannerAd");
        }

        public static void LoadInterstitialAd()
        {
            _interstitialReady = Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void LoadRewardedAd()
        {
            _rewardedReady = Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static bool IsInterstitialAdReady()
        {
            return _interstitialReady;
        }

        public static bool IsRewardedAdReady()
        {
            return _rewardedReady;
        }

        // A shown ad is watched to its end at once; it must be loaded again before the next show.
        public static void ShowInterstitialAd()
        {
            Debug.Log("Advertising.ShowInterstitialAd");
            if (!_interstitialReady)
                return;
            _interstitialReady = false;
            InterstitialAdCompleted?.Invoke(InterstitialAdNetwork.IronSource, AdLocation.Default);
        }

        public static void ShowRewardedAd()
        {
            Debug.Log("Advertising.ShowRewardedAd");
            if (!_rewardedReady)
                return;
            _rewardedReady = false;
            // Completion is raised at once, inside this call and always naming IronSource. A real
            // rewarded ad reports completion or a skip only after the player closes it, and this
            // stub never raises RewardedAdSkipped.
            RewardedAdCompleted?.Invoke(RewardedAdNetwork.IronSource, AdLocation.Default);
        }
    }

    public class AdLocation
    {
        // The location of an ad shown without one.
        public static readonly AdLocation Default = new AdLocation("Default");
        public static readonly AdLocation GameOver = new AdLocation("GameOver");
        public static readonly AdLocation ItemStore = new AdLocation("ItemStore");
        public static readonly AdLocation LevelComplete = new AdLocation("LevelComplete");
        public static readonly AdLocation Settings = new AdLocation("Settings");

        private AdLocation(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    public enum BannerAdPosition
    {
        Top,
        Bottom
    }

    public enum InterstitialAdNetwork
    {
        None,
        AdMob,
        IronSource
    }

    public enum RewardedAdNetwork
    {
        None,
        AdMob,
        IronSource
    }

    public class AdMobClientImpl
    {
    }

    public class IronSourceClientImpl
    {
        public event Action OnBannerAdLoadedEvent;
        public event Action<IronSourceError> OnBannerAdLoadedFailedEvent;

        internal void BannerLoaded()
        {
            OnBannerAdLoadedEvent?.Invoke();
        }
    }
}
