/*
 * Exercises player progress: gold changes and their event, values saved across a relaunch, the
 * daily prize cycle, the timed bonus chest, shop deals and localized strings. Each test starts the
 * game with Menu(). It then drives the UI with Do commands or calls game objects directly, and
 * reads results back through Player, CustomPlayerPrefs, the config and the Screen() text. Timers
 * are moved by writing past or future times into the saved date keys rather than by waiting them
 * out.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    /// <summary>
    /// Expression-bodied, so it is read again on each use and reflects the game that Menu()
    /// started.
    /// </summary>
    static ChestAndDailySettings Bonus => Game.Config.ChestAndDaily;

    [Fact]
    public void GoldChangesAreAnnouncedAndShown()
    {
        Menu(gold: 500);
        int total = 0, change = 0;
        // Captures both event arguments, the new total and the signed change, so each step can be
        // checked on its own.
        Action<int, int> changed = (t, c) => { total = t; change = c; };
        // Removed in finally, so the handler doesn't outlive a failed assertion.
        Player.OnGoldChanged += changed;
        try
        {
            Player.AddGold(250);
            Assert.Equal((750, 250), (total, change));
            Player.RemoveGold(300);
            Assert.Equal((450, -300), (total, change));
            // The screen shows the total as quoted text: 500 + 250 - 300 = 450.
            Assert.Contains("\"450\"", Screen());
        }
        finally
        {
            Player.OnGoldChanged -= changed;
        }
        OpenDebugMenu();
        // The debug buttons move gold by 1000 each way: 450 becomes 1450, then 450 again.
        Do("tap AddGold");
        Assert.Equal(1450, Player.Gold);
        Do("tap RemoveGold");
        Assert.Equal(450, Player.Gold);
    }

    [Fact]
    public void SavedValuesComeBackAfterARelaunch()
    {
        Menu();
        DateTime now = DateTime.Now;
        // The values include a negative int, a string with a comma, quotes and a newline, and
        // DateTime.MaxValue, so the stored format has to round-trip all of them.
        CustomPlayerPrefs.SetBool("b", true);
        CustomPlayerPrefs.SetInt("i", -7);
        CustomPlayerPrefs.SetString("s", "a, \"b\"\n");
        CustomPlayerPrefs.SetDateTime("now", now);
        CustomPlayerPrefs.SetDateTime("max", DateTime.MaxValue);
        CustomPlayerPrefs.SetInt("gone", 1);
        // A key deleted before the relaunch must not come back after it.
        CustomPlayerPrefs.DeleteKey("gone");
        Relaunch();
        Assert.True(CustomPlayerPrefs.GetBool("b"));
        Assert.Equal(-7, CustomPlayerPrefs.GetInt("i"));
        Assert.Equal("a, \"b\"\n", CustomPlayerPrefs.GetString("s"));
        // Equality compares ticks, so the saved time must come back at full precision.
        Assert.Equal(now, CustomPlayerPrefs.GetDateTime("now", DateTime.MinValue));
        Assert.Equal(DateTime.MaxValue, CustomPlayerPrefs.GetDateTime("max", DateTime.MinValue));
        Assert.False(CustomPlayerPrefs.HasKey("gone"));
        // Missing keys fall back to the default passed in.
        Assert.Equal(3, CustomPlayerPrefs.GetInt("gone", 3));
        Assert.Equal(DateTime.MinValue, CustomPlayerPrefs.GetDateTime("gone", DateTime.MinValue));
    }

    [Fact]
    public void TheDailyPrizeComesOnceADayAndTheDaysWrap()
    {
        Menu();
        // The first claim pays the day's 100 gold and moves CurrentDay to 1.
        Do("tap Daily", "tap Claim");
        Assert.Equal(100, Player.Gold);
        Assert.Equal(1, Bonus.Daily.CurrentDay);
        // The next prize must be due within a day of the claim.
        Assert.InRange(Bonus.Daily.TimeToDaily().TotalHours, 0, 24);
        Assert.DoesNotContain("[Daily]", Do("tap DailyClose", "wait 0.1", "screen"));

        // A day passes: the last day but one leads to the last day.
        CustomPlayerPrefs.SetDateTime("Daily", DateTime.Now.AddSeconds(-1));
        // Jumps straight to day index 5 instead of claiming five times.
        CustomPlayerPrefs.SetInt("DailyCurrentDay", 5);
        Assert.Contains("[Daily]", Do("wait 0.1", "screen"));
        Do("tap Daily", "tap Claim", "tap DailyClose", "wait 0.1");
        Assert.Equal(6, Bonus.Daily.CurrentDay);

        // Another day: the last day's prize, then the days wrap.
        CustomPlayerPrefs.SetDateTime("Daily", DateTime.Now.AddSeconds(-1));
        Do("wait 0.1", "tap Daily", "tap Claim", "wait 0.1");
        // Claiming on the last day wraps CurrentDay to 0 and leaves the chest popup open, with no
        // new daily popup.
        Assert.Equal(0, Bonus.Daily.CurrentDay);
        Assert.Contains("ChestPopup", Screen());
        Assert.DoesNotContain("DailyPopupNew", Screen());
    }

    [Fact]
    public void TheChestGivesItsWeightedWinnerAndWaitsForItsTimer()
    {
        Menu();
        // Pushes the daily prize two hours ahead, so it isn't due during this test.
        CustomPlayerPrefs.SetDateTime("Daily", DateTime.Now.AddHours(2));
        ChestConfiguration chest = Bonus.GetChest(MenuContent.BonusChest);
        foreach (ChestItemConfiguration item in chest.Items)
        {
            // Zero weight on every item but the 500 gold one makes the weighted pick certain.
            item.Probability = item.Item.Value == 500 ? 1f : 0f;
        }
        // GetItems may return the items in any order, so both lists are sorted by value before
        // comparing.
        Assert.Equal(chest.Items.Select(i => i.Item).OrderBy(i => i.Value), chest.GetItems().OrderBy(i => i.Value));
        Assert.Equal(500, chest.GetItems()[0].Value);

        Do("wait 0.1", "tap Chest", "wait 5", "tap Collect");
        Assert.Equal(500, Player.Gold);
        // Collecting restarts the chest timer, which is then 50 to 60 seconds away.
        Assert.InRange(chest.TimeToChest().TotalSeconds, 50, 60);
        string screen = Do("wait 0.1", "screen");
        Assert.DoesNotContain("[Chest]", screen);
        Assert.Contains("to Chest", screen);

        // A saved time one second in the past makes the chest ready again.
        CustomPlayerPrefs.SetDateTime("Chest_" + MenuContent.BonusChest, DateTime.Now.AddSeconds(-1));
        Assert.Contains("[Chest]", Do("wait 0.1", "screen"));
    }

    [Fact]
    public void ADealComesAfterItsBattlesForItsBuyersAndLastsItsDuration()
    {
        Menu();
        ShopSettings shop = Game.Config.Shop;
        // A saved deal that the shop no longer has is over.
        CustomPlayerPrefs.SetString("current_deal", "deal_retired");
        Assert.Null(shop.GetCurrentDeal());
        // Three battles are enough to start deal_starter, whose own battle count begins at 0.
        for (int i = 0; i < 3; i++)
        {
            shop.IncreaseBattleCount();
        }
        Deal deal = shop.GetCurrentDeal();
        Assert.Equal("deal_starter", deal.Name);
        Assert.Equal(0, deal.BattleCount());
        // While a deal runs, battles don't count toward the others.
        shop.IncreaseBattleCount();
        Assert.Equal(3, shop.GetDealByName("deal_no_ads").BattleCount());
        // The deal's button shows when no daily prize or chest is waiting.
        CustomPlayerPrefs.SetDateTime("Daily", DateTime.Now.AddHours(2));
        CustomPlayerPrefs.SetDateTime("Chest_" + MenuContent.BonusChest, DateTime.Now.AddHours(1));
        // The countdown starts just under 24 hours, so the deal runs for about a day.
        Assert.Contains("Deal ends in 23:59:5", Do("wait 0.1", "screen"));
        Assert.Contains("\"Starter deal\"", Do("tap Deal", "screen"));

        // Backdating the start by more than Duration ends the deal, and GetCurrentDeal(true) then
        // returns null.
        CustomPlayerPrefs.SetDateTime("current_deal_start", DateTime.Now.AddSeconds(-deal.Duration - 1));
        Assert.Null(shop.GetCurrentDeal(true));
        Assert.DoesNotContain("[Deal]", Do("tap DealClose", "wait 0.1", "screen"));

        // A buyer is offered only what buyers may get.
        Player.Buyer = true;
        // Two shop battles plus three counted on deal_starter itself. With Buyer set, the next
        // deal is deal_no_ads.
        shop.IncreaseBattleCount();
        shop.IncreaseBattleCount();
        shop.GetDealByName("deal_starter").AddBattle();
        shop.GetDealByName("deal_starter").AddBattle();
        shop.GetDealByName("deal_starter").AddBattle();
        Assert.Equal("deal_no_ads", shop.GetCurrentDeal().Name);
    }

    [Fact]
    public void UnknownStringsShowTheirKeyAndAreListedOnQuit()
    {
        Menu();
        // A known key with format placeholders comes back unchanged in English.
        Assert.Equal("Deal ends in\n{0:00}:{1:00}:{2:00}", "Deal ends in\n{0:00}:{1:00}:{2:00}".Localized());
        Assert.Equal("No such text", "No such text".Localized());
        // An unknown key is returned as it is, and its absence is logged.
        Assert.Contains("Language string for No such text not found", Log.ToString());
        LanguageSettings.CurrentLanguage = "es";
        // After switching the language, the same key yields the Spanish text with its placeholders
        // intact.
        Assert.Equal("La oferta acaba en\n{0:00}:{1:00}:{2:00}", "Deal ends in\n{0:00}:{1:00}:{2:00}".Localized());

        Relaunch();
        // After the relaunch, the last Unknown Strings list in the log names the missing key.
        Assert.Contains("No such text", Log.ToString().Substring(Log.ToString().LastIndexOf("Unknown Strings:")));
    }
}
