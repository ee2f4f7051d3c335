// Stand-in for EasyMobile's advertising: ads are ready once loaded and complete when shown.
using System;

namespace EasyMobile
{
    public static class Advertising
    {
        private static readonly AdMobClientImpl _adMobClient = new AdMobClientImpl();
        private static readonly IronSourceClientImpl _ironSourceClient = new IronSourceClientImpl();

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

        // stand-in: filled in later
        public static void ShowBannerAd(BannerAdPosition position)
        {
        }

        public static void HideBannerAd()
        {
        }

        public static void LoadInterstitialAd()
        {
        }

        public static void LoadRewardedAd()
        {
        }

        public static bool IsInterstitialAdReady()
        {
            return false;
        }

        public static bool IsRewardedAdReady()
        {
            return false;
        }

        public static void ShowInterstitialAd()
        {
        }

        public static void ShowRewardedAd()
        {
        }
    }

    public class AdLocation
    {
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
    }
}
