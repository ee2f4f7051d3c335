/*
 * Exercises flows started from the main menu by a returning player. These cover the showcase and
 * the ducks unlock, character choice, free coins, the double-gold and membership offers, restoring
 * purchases, settings, languages, notifications and the debug menu. Taps go through Do. Where a
 * choice must persist, the test relaunches before checking it. Results are read from screen text,
 * the log or live objects.
 */
using System.Linq;
using EasyMobile;
using UnityEngine;
using Xunit;

/// <summary>
/// What a player starts from the main menu, a test each, ending on its result.
/// </summary>
public class MenuFlowTests : GameTest
{
    [Fact]
    public void MainMenuOpensTheDucksModeAtFiveWins()
    {
        Menu(wins: 4);
        // The showcase's arrows step through every character and wrap at both ends.
        Do("tap ShowcasePrev");
        // Prev from the first character wraps to the last, z_baseballer, and two Next taps pass
        // the first to reach z_cowboy.
        Assert.Equal("z_baseballer", Player.CurrentCharacter.Name);
        Do("tap ShowcaseNext", "tap ShowcaseNext");
        Assert.Equal("z_cowboy", Player.CurrentCharacter.Name);
        // Birds stays disabled at 4 of 5 wins; AddWin makes 5, and the next goal shows as 10.
        Assert.Contains("[Birds] (can't be tapped)", Screen());
        Assert.Contains("\"4/5 Wins\"", Screen());
        OpenDebugMenu();
        Do("tap AddWin", "tap ReturnToMenu");
        Until(() => MainMenuScreen.Instance != null, 2);
        Assert.Contains("\"5/10 Wins\"", Do("tap Birds", "tap CharactersBack", "screen"));
        // Opening Birds and backing out leaves the ducks mode selected.
        Assert.Equal(BattleTypeEnum.Ducks, Game.SelectedGameType);
    }

    [Fact]
    public void CharacterSelectionKeepsTheChosenCharacter()
    {
        Menu();
        // Next picks Cowboy; the choice outlives a relaunch, and it still shows as locked.
        Assert.Contains("\"Cowboy\"", Do("tap Play", "tap Next", "screen"));
        Do("tap CharactersBack");
        Relaunch();
        Assert.Equal("z_cowboy", Player.CurrentCharacter.Name);
        Assert.Contains("\"Locked\"", Do("tap Play", "screen"));
    }

    [Fact]
    public void ShopGivesFreeCoinsForAnAd()
    {
        Menu(offline: false, gold: 100);
        // As a battle leaves it: a rewarded ad loaded.
        GameAdManager.PreloadReward();
        // free_coins pays 250 for the ad (100 to 350) and closes the shop.
        Do("tap Play", "tap Next", "tap BuyGold", "tap free_coins", "wait 0.1");
        Assert.Equal(350, Player.Gold);
        Assert.DoesNotContain("IAPScreen", Screen());
        Assert.Contains("place ads=free coins in-app", Log.ToString());
    }

    [Fact]
    public void RemoveAdsSellsDoubleGoldUpToTheStoresRefusal()
    {
        Menu(offline: false);
        // The RemoveAds popup sells double gold; the unpaid purchase closes the popup without
        // granting it.
        Assert.Contains("\"$2.99\"", Do("tap RemoveAds", "screen"));
        Do("tap BuyUpgrade", "wait 0.1");
        Assert.Contains("Purchase double_gold: not paid", Log.ToString());
        Assert.DoesNotContain("RemoveAdsPopup", Screen());
        Assert.False(Player.DoubleGold);
    }

    [Fact]
    public void MembershipIsOfferedForTheSubscriptionCharacters()
    {
        Menu(offline: false);
        Assert.Contains("\"Only $6.99 a week\"", Do("tap Play", "tap CharacterListItem(Clone) 4", "tap SubscribeVIP", "screen"));
        Do("tap Subscribe", "tap VIPClose", "wait 0.1");
        Assert.Contains("Click Subscription Button {id in-app=diamond_membership_weekly, place=character selection}", Log.ToString());
        // Closing without completion leaves no subscription and returns to character selection.
        Assert.False(Stats.IsDiamondMembershipSubscribed);
        Assert.StartsWith("CharacterSelectionScreen", Screen());
    }

    [Fact]
    public void RestoringPurchasesRestoresNothingTheStoreDoesNotOwn()
    {
        Menu(offline: false);
        // The settings screen hides its restore button; its handler still runs as wired.
        Assert.DoesNotContain("[Restore]", Do("tap Settings", "screen"));
        // The handler is called directly because no button shows; nothing owned means nothing
        // restored, though the message appears.
        SettingsScreen.Instance.RestorePurchases();
        Assert.Contains("Purchases restored", Screen());
        Assert.False(Stats.AdsRemoved || Player.DoubleGold || Game.Config.GameSettings.Characters.Skip(1).Any(c => c.Opened));
    }

    [Fact]
    public void SettingsToggleAndSaveSoundBloodAndNotifications()
    {
        Menu();
        // One tap on each toggle turns it off, and BugReport logs an OpenURL mail link.
        string screen = Do("tap Settings", "tap Sound", "tap Blood", "tap Notifications", "tap BugReport", "screen");
        Assert.Contains("\"Sound: Off\"", screen);
        Assert.Contains("\"Blood: Off\"", screen);
        Assert.Contains("\"Notifications: Off\"", screen);
        Assert.Contains("OpenURL mailto:bugreport@studio.example?subject=Bugs%20Zombies%20vs%20Humans", Log.ToString());
        Relaunch();
        // The toggles persist; music was not tapped and stays on.
        Assert.False(Game.SoundEnabled);
        Assert.True(Game.MusicEnabled);
        Assert.False(CustomPlayerPrefs.GetBool("BloodEnabled", true));

        // A hit's blood effect plays only while blood is on.
        StartBattle();
        // With blood off the hit leaves no Effect; once the saved key is set on, the next hit
        // makes one.
        BattleTests.ThrowAt("head", 20f);
        Assert.Empty(Object.FindObjectsOfType<Effect>());
        CustomPlayerPrefs.SetBool("BloodEnabled", true);
        BattleTests.ThrowAt("body", 20f);
        Assert.NotEmpty(Object.FindObjectsOfType<Effect>());
    }

    [Fact]
    public void TheLanguageChangesEveryTextAndWrapsAround()
    {
        Menu();
        // Next moves English to Spanish and saves es; another Next wraps back to English, and Prev
        // wraps forward to Spanish.
        Assert.Contains("\"Sonido: Sí\"", Do("tap Settings", "tap NextLanguage", "screen"));
        Assert.Equal("es", PlayerPrefs.GetString("Language"));
        Assert.Contains("\"Sound: On\"", Do("tap NextLanguage", "screen"));
        Assert.Contains("\"Sonido: Sí\"", Do("tap PrevLanguage", "screen"));
    }

    [Fact]
    public void NotificationsAreScheduledWhenTheAppGoesAwayUnlessTurnedOff()
    {
        Menu();
        // Pausing schedules two notifications; turning them off and pausing again schedules none.
        Do("pause", "resume");
        Assert.Equal(new[] { "Daily gift", "Come back!" }, Notifications.Scheduled.Select(n => n.Content.title));
        Do("tap Settings", "tap Notifications", "pause");
        Assert.Empty(Notifications.Scheduled);
    }

    [Fact]
    public void TheDebugMenuClearsProgressBackToTheTutorial()
    {
        Menu(gold: 500, wins: 3);
        Assert.Contains("\"Debug menu\"", OpenDebugMenu() + Screen());
        Do("tap ClearProgress", "tap ReturnToMenu");
        // Clearing progress zeroes gold and wins, and returning to the menu starts the tutorial
        // battle.
        Assert.Equal((0, 0), (Player.Gold, Stats.WinsCount));
        Until(() => Config.IsTutorial && Battle != null, 5);

        // After a tutorial, the debug menu's own battle is a classic one.
        Do("wait 3", "tap Pause", "tap Exit");
        Until(() => MainMenuScreen.Instance != null, 5);
        OpenDebugMenu();
        // StartGame from the debug menu now gives a classic, non-tutorial battle.
        Do("tap StartGame");
        Until(PlayersTurn, 15);
        Assert.Equal((BattleTypeEnum.Battle, false), (Config.BattleType, Config.IsTutorial));
    }
}
