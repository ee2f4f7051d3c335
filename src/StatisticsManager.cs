using System;
using EasyMobile;

/// <summary>
/// The player's saved counters, flags and dates, and the VIP membership rules built on them.
/// SessionWins alone lives only as long as the app runs.
/// </summary>
public class StatisticsManager : Singleton<StatisticsManager>
{
    /// <summary>
    /// The counters ResetStatistics clears; purchases and membership dates are kept.
    /// </summary>
    static readonly string[] ProgressKeys =
    {
        "TotalSessionCount", "MatchesCount", "WinsCount", "LosesCount", "MissesCount", "HeadshotsCount",
        "BodyshotsCount", "SplashDamageCount", "TotalDamageApplied", "BannersWatched", "InterstitialWatched",
        "RewardsReceived", "TournamentLevel", "TutorialStarted"
    };

    public int SessionWins;

    #region Progress
    public int TotalSessionCount
    {
        get { return CustomPlayerPrefs.GetInt("TotalSessionCount"); }
        set { CustomPlayerPrefs.SetInt("TotalSessionCount", value); }
    }

    /// <summary>
    /// GameManager counts the session before it asks, so the first launch is session 1.
    /// </summary>
    public bool LaunchedFirstTime
    {
        get { return TotalSessionCount == 1; }
    }

    public int MatchesCount
    {
        get { return CustomPlayerPrefs.GetInt("MatchesCount"); }
        set { CustomPlayerPrefs.SetInt("MatchesCount", value); }
    }

    /// <summary>
    /// Wins added while the app runs count toward SessionWins too.
    /// </summary>
    public int WinsCount
    {
        get { return CustomPlayerPrefs.GetInt("WinsCount"); }
        set
        {
            SessionWins += Math.Max(value - WinsCount, 0);
            CustomPlayerPrefs.SetInt("WinsCount", value);
        }
    }

    public int LosesCount
    {
        get { return CustomPlayerPrefs.GetInt("LosesCount"); }
        set { CustomPlayerPrefs.SetInt("LosesCount", value); }
    }

    public int MissesCount
    {
        get { return CustomPlayerPrefs.GetInt("MissesCount"); }
        set { CustomPlayerPrefs.SetInt("MissesCount", value); }
    }

    public int HeadshotsCount
    {
        get { return CustomPlayerPrefs.GetInt("HeadshotsCount"); }
        set { CustomPlayerPrefs.SetInt("HeadshotsCount", value); }
    }

    public int BodyshotsCount
    {
        get { return CustomPlayerPrefs.GetInt("BodyshotsCount"); }
        set { CustomPlayerPrefs.SetInt("BodyshotsCount", value); }
    }

    public int SplashDamageCount
    {
        get { return CustomPlayerPrefs.GetInt("SplashDamageCount"); }
        set { CustomPlayerPrefs.SetInt("SplashDamageCount", value); }
    }

    public float TotalDamageApplied
    {
        get { return CustomPlayerPrefs.GetFloat("TotalDamageApplied"); }
        set { CustomPlayerPrefs.SetFloat("TotalDamageApplied", value); }
    }

    public int BannersWatched
    {
        get { return CustomPlayerPrefs.GetInt("BannersWatched"); }
        set { CustomPlayerPrefs.SetInt("BannersWatched", value); }
    }

    public int InterstitialWatched
    {
        get { return CustomPlayerPrefs.GetInt("InterstitialWatched"); }
        set { CustomPlayerPrefs.SetInt("InterstitialWatched", value); }
    }

    public int RewardsReceived
    {
        get { return CustomPlayerPrefs.GetInt("RewardsReceived"); }
        set { CustomPlayerPrefs.SetInt("RewardsReceived", value); }
    }

    public int TournamentLevel
    {
        get { return CustomPlayerPrefs.GetInt("TournamentLevel"); }
        set { CustomPlayerPrefs.SetInt("TournamentLevel", value); }
    }

    public bool TutorialStarted
    {
        get { return CustomPlayerPrefs.GetBool("TutorialStarted"); }
        set { CustomPlayerPrefs.SetBool("TutorialStarted", value); }
    }
    #endregion

    #region Purchases and membership
    public bool AdsRemoved
    {
        get { return CustomPlayerPrefs.GetBool("AdsRemoved"); }
        set { CustomPlayerPrefs.SetBool("AdsRemoved", value); }
    }

    public bool IsNoAdsPurchased
    {
        get { return CustomPlayerPrefs.GetBool("IsNoAdsPurchased"); }
        set { CustomPlayerPrefs.SetBool("IsNoAdsPurchased", value); }
    }

    public bool IsForceDiamondMembershipSubscribed
    {
        get { return CustomPlayerPrefs.GetBool("IsForceDiamondMembershipSubscribed"); }
        set { CustomPlayerPrefs.SetBool("IsForceDiamondMembershipSubscribed", value); }
    }

    public DateTime DiamondMembershipExpiredDate
    {
        get { return CustomPlayerPrefs.GetDateTime("DiamondMembershipExpiredDate", DateTime.MinValue); }
        set { CustomPlayerPrefs.SetDateTime("DiamondMembershipExpiredDate", value); }
    }

    /// <summary>
    /// The day the membership coins were last claimed.
    /// </summary>
    public DateTime ClaimCoinsDiamondMembershipDateTime
    {
        get { return CustomPlayerPrefs.GetDateTime("ClaimCoinsDiamondMembershipDateTime", DateTime.MinValue); }
        set { CustomPlayerPrefs.SetDateTime("ClaimCoinsDiamondMembershipDateTime", value); }
    }

    public bool IsDiamondMembershipSubscribed
    {
        get { return IsForceDiamondMembershipSubscribed || DiamondMembershipExpiredDate > DateTime.Now; }
    }

    /// <summary>
    /// True when there are no membership coins to claim: no membership, or claimed today or later.
    /// </summary>
    public bool IsClaimCoinsByDiamondMembership
    {
        get { return !IsDiamondMembershipSubscribed || ClaimCoinsDiamondMembershipDateTime.Date >= DateTime.Today; }
    }

    /// <summary>
    /// While the store says a membership product is owned, the membership runs at least until
    /// tomorrow; otherwise the saved expiry stands and lapses on its own.
    /// </summary>
    public void UpdateDiamondMembershipExpiredDate()
    {
        foreach (SubscriptionItem item in Singleton<GameManager>.Instance.Config.Shop.SubscriptionItems)
        {
            if (InAppPurchasing.IsProductOwned(item.Name) && DiamondMembershipExpiredDate < DateTime.Now.AddDays(1))
            {
                DiamondMembershipExpiredDate = DateTime.Now.AddDays(1);
            }
        }
    }
    #endregion

    public void ResetStatistics()
    {
        foreach (string key in ProgressKeys)
        {
            CustomPlayerPrefs.DeleteKey(key);
        }
        SessionWins = 0;
    }

    /// <summary>
    /// Restores the no-ads purchase when the store says "No_ads" is owned.
    /// </summary>
    public void Restore()
    {
        if (InAppPurchasing.IsProductOwned("No_ads"))
        {
            AdsRemoved = true;
            IsNoAdsPurchased = true;
        }
    }
}
