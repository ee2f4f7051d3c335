/*
 * Checks when ads may show, how interstitials are paced, when the rating prompt appears, where
 * store prices come from, and what completed purchases grant. Each test starts from a player built
 * by GameTest's Menu helper. It then changes saved keys or Stats directly, or taps through Do.
 * Results are read from GameManager's checks, the captured log, or the screen text. Online
 * purchases are logged as not paid after the tap until InAppPurchasing.CompletePurchase completes
 * them, so each purchase is checked both before and after completion.
 */
using EasyMobile;
using Xunit;

public class AdsAndStoreTests : GameTest
{
    [Fact]
    public void AdsWaitForTheGracePeriodAndStopWhenRemovedOrDisabled()
    {
        // A saved match count of 4 keeps ads off, and raising Stats to 5 turns them on, so ads
        // start at the fifth match.
        Menu(matches: 4);
        Assert.False(Game.CanShowAds());
        Stats.MatchesCount = 5;
        Assert.True(Game.CanShowAds());
        Assert.True(Game.CanShowBanner());
        // With ads allowed, turning ShowBanner off hides the banner on its own.
        Game.Config.GameSettings.ShowBanner = false;
        Assert.False(Game.CanShowBanner());

        // The debug key and AdsRemoved each block ads alone; the key is cleared first so the next
        // check depends only on AdsRemoved.
        CustomPlayerPrefs.SetBool("DEBUG_ADS_DISABLED", true);
        Assert.False(Game.CanShowAds());
        CustomPlayerPrefs.SetBool("DEBUG_ADS_DISABLED", false);
        Stats.AdsRemoved = true;
        Assert.False(Game.CanShowAds());
        // Removed ads block interstitials even after a won battle.
        Assert.False(Game.CanShowInterstitialAd("after_battle_won"));
    }

    [Fact]
    public void InterstitialsArePacedAndNeverFollowTheTutorial()
    {
        Menu(matches: 5);
        // Every second battle: one battle since the last ad is not enough.
        Assert.False(Game.CanShowInterstitialAd("after_battle"));
        // With the count met, the tutorial placement is still refused while a plain battle
        // placement passes.
        CustomPlayerPrefs.SetInt("BattlesSinceAd", 2);
        Assert.False(Game.CanShowInterstitialAd("after_tutorial"));
        Assert.True(Game.CanShowInterstitialAd("after_battle"));
        // A shown interstitial lowers the counter from 2 to 1 rather than to zero, so the
        // immediate repeat is refused.
        Assert.Equal(1, CustomPlayerPrefs.GetInt("BattlesSinceAd"));
        Assert.False(Game.CanShowInterstitialAd("after_battle"));

        // With wins-only on, a met count still refuses after_battle but passes after_battle_won.
        Game.Config.GameSettings.InterstitialAdShowOnlyAfterWin = true;
        CustomPlayerPrefs.SetInt("BattlesSinceAd", 2);
        Assert.False(Game.CanShowInterstitialAd("after_battle"));
        Assert.True(Game.CanShowInterstitialAd("after_battle_won"));

        // A tutorial won, here from the debug menu, is followed by none.
        CustomPlayerPrefs.SetInt("BattlesSinceAd", 2);
        OpenDebugMenu();
        Do("tap StartTutorial");
        // Until runs 0.1 s frames for at most 15 s of game time until it is the player's turn.
        Until(PlayersTurn, 15);
        EndBattle(true);
        // The whole captured log is searched, so an interstitial request at any point after the
        // debug tutorial starts fails the test.
        Assert.DoesNotContain("type=interstitial", Log.ToString());
    }

    [Fact]
    public void TheRatingIsAskedOnEveryOtherWinOfTheSession()
    {
        Menu();
        // Each increment stands for one win in the session: the first call logs no request and the
        // second does.
        Stats.WinsCount++;
        Game.ShowRatingRequest();
        Assert.DoesNotContain("StoreReview.RequestRating", Log.ToString());
        Stats.WinsCount++;
        Game.ShowRatingRequest();
        Assert.Contains("StoreReview.RequestRating", Log.ToString());
    }

    [Fact]
    public void PricesAndTheirCurrencyComeFromTheStore()
    {
        // Online, prices carry the store's currency symbol; an unknown id yields an empty string
        // and a zero price.
        Menu(offline: false);
        Assert.Equal("$4.99", GameManager.GetProductLocalizedString("No_ads"));
        Assert.Equal(4.99m, GameManager.GetProductLocalizedPrice("No_ads"));
        Assert.Equal("$", GameManager.GetProductCurrency("No_ads"));
        Assert.Equal(string.Empty, GameManager.GetProductLocalizedString("unknown"));
        Assert.Equal(0m, GameManager.GetProductLocalizedPrice("unknown"));
        // The no-ads offer shows a made-up old price of twice as much.
        Assert.Contains("\"$4.99\"", Do("tap NoAds", "screen"));
        // Screen reads the open popup again, so the struck-out price is on the same screen as the
        // real one.
        Assert.Contains("\"$9.99\"", Screen());

        // Relaunch quits and restarts on the same save and online mode, so the membership price is
        // read again.
        Relaunch();
        Assert.Equal("$6.99", GameManager.GetProductLocalizedString("diamond_membership"));
        Assert.Contains("Only $6.99 a week", Do("tap VIP", "screen"));
    }

    [Fact]
    public void OfflineThePriceIsTheConfiguredOneWithoutCurrency()
    {
        // Menu defaults to offline, where the price is the configured number with no symbol and
        // the currency is empty.
        Menu();
        Assert.Equal("4.99", GameManager.GetProductLocalizedString("No_ads"));
        Assert.Equal(string.Empty, GameManager.GetProductCurrency("No_ads"));
        // The main menu's button joins its label to that bare price.
        Assert.Contains("\"Remove Ads 4.99\"", Screen());
        Do("tap Play", "tap Next", "tap Next");
        Assert.Contains("\"1.99\"", Screen());
    }

    /// <summary>
    /// Reads the entry from the live settings, so Opened and AdsWatched show what the game changed
    /// during the test.
    /// </summary>
    static CharacterData Character(string name) => Game.Config.GameSettings.GetCharacter(name);

    [Fact]
    public void ACharacterOpensForItsGoldOnlyWhenThePlayerHasIt()
    {
        // 999 gold is exactly one short: after one more gold the purchase leaves 0, so z_cowboy
        // costs 1000.
        Menu(gold: 999);
        Do("tap Play", "tap Next", "tap BuyGold");
        Assert.Contains("\"Not enough gold!\"", Screen());
        // A refused purchase neither opens the character nor takes gold.
        Assert.False(Character("z_cowboy").Opened);
        Assert.Equal(999, Player.Gold);

        Player.AddGold(1);
        // ShopBack leaves the refusal, and the purchase is retried with 1000 gold.
        Do("tap ShopBack", "tap BuyGold");
        Assert.True(Character("z_cowboy").Opened);
        Assert.Equal(0, Player.Gold);
        Assert.Contains("[Fight]", Screen());
    }

    [Fact]
    public void ACharacterOpensAfterItsNumberOfWatchedAds()
    {
        Menu(offline: false);
        // Without an ad ready, nothing counts.
        Assert.Contains("Sorry no ads", Do("tap Play", "tap Next", "tap Next", "tap WatchAds", "screen"));
        // The refused attempt leaves the watch count at 0.
        Assert.Equal(0, Character("z_pirat").AdsWatched);
        Do("tap OK");
        // Each rewarded ad must be loaded before its tap: one watched ad leaves "Watch 1 ad" and
        // the second opens z_pirat, so it needs two.
        GameAdManager.PreloadReward();
        Assert.Contains("\"Watch 1 ad\"", Do("tap WatchAds", "screen"));
        Assert.False(Character("z_pirat").Opened);
        GameAdManager.PreloadReward();
        Do("tap WatchAds");
        Assert.True(Character("z_pirat").Opened);
    }

    [Fact]
    public void ACharacterBoughtInTheStoreOpensOnlyWhenThePurchaseCompletes()
    {
        Menu(offline: false);
        Do("tap Play", "tap Next", "tap Next", "tap BuyMoney");
        Assert.Contains("Purchase z_pirat: not paid", Log.ToString());
        Assert.False(Character("z_pirat").Opened);
        // No waiting overlay is left up while the purchase is unpaid.
        Assert.DoesNotContain("Please wait", Screen());

        InAppPurchasing.CompletePurchase("z_pirat");
        // Completion opens the character, makes it current, marks the player a buyer and offers
        // Fight.
        Assert.True(Character("z_pirat").Opened);
        Assert.Equal("z_pirat", Player.CurrentCharacter.Name);
        Assert.True(Player.Buyer);
        Assert.Contains("[Fight]", Screen());
    }

    [Fact]
    public void NoAdsGrantsItsBundleForGood()
    {
        // Five matches puts ads in play, so their removal can be seen.
        Menu(offline: false, matches: 5);
        Do("tap NoAds", "tap BuyNoAds");
        Assert.False(Stats.AdsRemoved);

        InAppPurchasing.CompletePurchase("No_ads");
        // The No_ads bundle removes ads, sets gold from 0 to 15000 and opens two characters.
        Assert.True(Stats.AdsRemoved && Stats.IsNoAdsPurchased);
        Assert.Equal(15000, Player.Gold);
        Assert.True(Character("z_pirat").Opened && Character("z_baseballer").Opened);
        Assert.DoesNotContain("[NoAds]", Screen());

        Relaunch();
        // The saved flags outlive a relaunch: ads stay off and the RemoveAds button stays hidden.
        Assert.False(Game.CanShowAds());
        Assert.DoesNotContain("[RemoveAds]", Screen());
    }

    [Fact]
    public void TheMembershipRemovesAdsAndPaysDailyCoinsUntilItEnds()
    {
        Menu(offline: false, matches: 5);
        Do("tap VIP", "tap Subscribe");
        Assert.Equal(0, Player.Gold);
        // Completion pays the day's 1000 coins and stamps today as the claim date.
        InAppPurchasing.CompletePurchase("diamond_membership");
        Assert.Equal(1000, Player.Gold);
        Assert.Equal(System.DateTime.Today, Stats.ClaimCoinsDiamondMembershipDateTime);
        Assert.DoesNotContain("Diamond Membership", Do("wait 0.1", "screen"));
        // The store now owns the membership: it runs and the ads go.
        Assert.True(Stats.IsDiamondMembershipSubscribed && Stats.AdsRemoved);
        Assert.True(Character("z_baseballer").Opened);

        OpenDebugMenu();
        // The forced subscription keeps ads removed and hides VIP once back on the main menu.
        Do("tap DebugSubscription", "tap ForceSubscribe", "tap BackToDebugMenu", "tap ReturnToMenu");
        Until(() => MainMenuScreen.Instance != null, 2);
        Assert.True(Stats.AdsRemoved);
        Assert.DoesNotContain("[VIP]", Screen());
        // A claim dated yesterday makes ClaimCoins due at relaunch, taking gold from 1000 to 2000;
        // after the next relaunch today is claimed and the button is gone.
        Stats.ClaimCoinsDiamondMembershipDateTime = System.DateTime.Today.AddDays(-1);
        Relaunch();
        Do("tap ClaimCoins");
        Assert.Equal(2000, Player.Gold);
        Relaunch();
        Assert.DoesNotContain("ClaimCoins", Screen());

        // Clearing the force flag and putting the expiry a minute in the past ends the membership
        // at relaunch: ads return, z_baseballer closes and VIP shows again.
        Stats.IsForceDiamondMembershipSubscribed = false;
        Stats.DiamondMembershipExpiredDate = System.DateTime.Now.AddMinutes(-1);
        Relaunch();
        Assert.False(Stats.AdsRemoved || Character("z_baseballer").Opened);
        Assert.Contains("[VIP]", Screen());
    }
}
