/*
 * Plays the main menu's bonuses online: the daily prize, the bonus chest, a starter deal and the
 * double-gold offer. Each test checks the gold, saved keys and log that result. A rewarded ad is
 * loaded before each tap that needs one. Deals stay unpaid until InAppPurchasing.CompletePurchase.
 */
using System;
using EasyMobile;
using Xunit;

/// <summary>
/// The main menu's bonuses (daily prize, bonus chest, deals), a test each, ending on its result.
/// </summary>
public class BonusFlowTests : GameTest
{
    [Fact]
    public void TheDailyPrizeDoublesForAnAdAndTomorrowsComesForAnother()
    {
        Menu(offline: false);
        // As a battle leaves it: a rewarded ad loaded.
        GameAdManager.PreloadReward();
        // ClaimX2 doubles the first day's prize to 200.
        Do("tap Daily", "tap ClaimX2");
        Assert.Equal(200, Player.Gold);
        GameAdManager.PreloadReward();
        // UnlockNextDay uses the second loaded ad.
        Do("tap UnlockNextDay", "tap Claim", "wait 0.1");
        // The config's second day gives 150.
        Assert.Equal(350, Player.Gold);
        Assert.Equal(2, Game.Config.ChestAndDaily.Daily.CurrentDay);
        Assert.DoesNotContain("DailyPopupNew", Screen());
    }

    [Fact]
    public void TheBoostOpensTheBonusChestBeforeItsTimeForAnAd()
    {
        Menu(offline: false);
        CustomPlayerPrefs.SetDateTime("Daily", DateTime.Now.AddHours(2));
        Do("wait 0.1", "tap Chest", "wait 5", "tap Collect", "wait 0.1");
        // After the first opening, the chest is on its timer again.
        Assert.True(Game.Config.ChestAndDaily.GetChest(MenuContent.BonusChest).TimeToChest().TotalSeconds > 0);
        GameAdManager.PreloadReward();
        Do("tap Wait", "tap OpenNow", "wait 5", "tap Collect", "wait 0.1");
        Assert.Contains("place ads=open chest skip time", Log.ToString());
        // Locked for two openings, one of them this.
        Assert.Equal(1, CustomPlayerPrefs.GetInt("Chest_" + MenuContent.BonusChest + "Lock"));
        // The timer left lies between 50 and 60 s.
        Assert.InRange(Game.Config.ChestAndDaily.GetChest(MenuContent.BonusChest).TimeToChest().TotalSeconds, 50, 60);
    }

    [Fact]
    public void ADealOfferedAfterABattleGivesItsRewardsWhenBought()
    {
        Menu(offline: false, gold: 0);
        // Two battles recorded, so the win after them brings the offer.
        Game.Config.Shop.GetDealByName("deal_starter").AddBattle();
        Game.Config.Shop.GetDealByName("deal_starter").AddBattle();
        StartBattle();
        EndBattle(true);
        int battleGold = EndScreenGold("You Won!");
        Assert.Contains("\"Starter deal\"", Do("wait 3", "tap Skip", "screen"));
        Do("tap BuyDeal");
        Assert.Contains("Purchase deal_starter: not paid", Log.ToString());
        InAppPurchasing.CompletePurchase("deal_starter");
        // The deal adds 3000 gold and z_cowboy on top of the battle pay.
        Assert.Equal(battleGold + 3000, Player.Gold);
        Assert.True(Game.Config.GameSettings.GetCharacter("z_cowboy").Opened);
    }

    [Fact]
    public void DoubleGoldIsOfferedAfterItsNumberOfBattles()
    {
        Menu(offline: false);
        // One battle short, so the loss completes the count, the offer shows and the counter
        // restarts at 0.
        CustomPlayerPrefs.SetInt("Deal_DoubleGold_Battles", Game.Config.Shop.DoubleGoldMatches - 1);
        StartBattle();
        EndBattle(false);
        Assert.Contains("\"Double gold from every battle\"", Do("wait 3", "tap Skip", "screen"));
        Assert.Equal(0, Game.Config.Shop.DoubleGoldBattles());

        // Bought, it doubles a won battle's pay.
        InAppPurchasing.CompletePurchase("double_gold");
        int before = Player.Gold;
        StartBattle();
        EndBattle(true);
        int gold = EndScreenGold("You Won!");
        // Doubled pay is 1200 to 1400, twice a plain win's 600 to 700.
        Assert.InRange(gold, 1200, 1400);
        Do("wait 3", "tap Skip");
        Assert.Equal(before + gold, Player.Gold);
    }
}
