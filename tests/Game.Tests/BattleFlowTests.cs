/*
 * Drives whole battle flows from launch or the main menu to their result. These cover the splash
 * and tutorial, turns, second chances, chests, online bots, tournament rounds, ad pacing,
 * analytics, the ducks round, the ragdoll scene and bursting boxes. Time advances only through
 * Until's frames and Do's wait commands. Outcomes are read from the captured log, the screen text
 * or live scene objects.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// What a player does that starts or ends in a battle, a test each, ending on its result.
/// </summary>
public class BattleFlowTests : GameTest
{
    // The tutorial's best-shot helper followed: a full-power drag back along its angle.
    static void ThrowBestShot()
    {
        // The one-second wait comes first so the aim is read on a settled turn.
        Do("wait 1");
        // Mathf.Sin and Mathf.Cos take radians.
        float angle = Battle.AimController.TutorialAngle * Mathf.Deg2Rad;
        // The drag ends 528 pixels from (1200, 700) along the angle; at 0° it ends at (1200, 172).
        // InvariantCulture keeps a dot as the decimal point in any locale.
        Do(string.Format(CultureInfo.InvariantCulture, "drag 1200 700 {0} {1}", 1200 - 528 * Mathf.Sin(angle), 700 - 528 * Mathf.Cos(angle)));
    }

    [Fact]
    public void LaunchShowsTheSplashUntilTheConfigAndStoreAreReady()
    {
        // Setup and Returning without Launch, so the preload scene is loaded by hand and the
        // splash can be read before the menu opens.
        Setup(offline: false);
        Returning();
        SceneManager.LoadScene(DebugScenes.Preload);
        Assert.Contains("\"Loading...\"", Do("wait 1", "screen"));
        // The config is in: the 5 s check loads the menu, not the 8 s abort.
        Until(() => MainMenuScreen.Instance != null, 5);
        Assert.Contains(">> Game Settings Updated", Log.ToString());
        // The first launch counts one session; Relaunch counts the second.
        Assert.Equal(1, Stats.TotalSessionCount);
        Relaunch();
        Assert.Equal(2, Stats.TotalSessionCount);
        Assert.Contains("Analytics Start app", Log.ToString());
    }

    [Fact]
    public void TheFirstRunIsATutorialDuelEndingOnAFreeChest()
    {
        // A fresh save without Returning's keys runs the tutorial, so Launch waits for the
        // player's turn instead of the menu.
        Setup();
        Launch(PlayersTurn);
        Assert.True(Config.IsTutorial);
        // Even at 1 max health, the first best shot only brings on the fatality, and a second
        // throw is needed before the end screen.
        Assert.Equal(1, Battle.PlayerB.MaxHealth);
        ThrowBestShot();
        Until(() => Battle.PlayerB.InFatality, 10);
        ThrowBestShot();
        Until(() => EndGameScreen.Instance != null, 30);
        // The six-second wait covers the chest opening before Collect returns to the menu.
        Do("tap OpenFirstChest", "wait 6", "tap Collect", "wait 0.1");
        Assert.Contains("Open Chest {place=end_game", Log.ToString());
        Assert.Equal(1, Stats.WinsCount);
        Assert.StartsWith("MainMenuScreen", Screen());
    }

    [Fact]
    public void ABattleTakesTurnsUntilThePlayerLeaves()
    {
        Menu();
        StartBattle();
        // One drag is one throw; the turn passes to the bot and back, and exactly one throw is
        // counted as a hit or a miss.
        Do("drag 1000 600 800 400");
        Until(() => Battle.CurrentPlayer == Battle.PlayerB, 10);
        Until(PlayersTurn, 20);
        Assert.Equal(1, Config.Hits + Config.Misses);
        Do("tap Pause", "tap Exit");
        Until(() => MainMenuScreen.Instance != null, 2);
        // Leaving through Pause counts the battle toward interstitial pacing.
        Assert.Equal(1, CustomPlayerPrefs.GetInt("BattlesSinceAd"));
    }

    [Fact]
    public void AnAdGivesTheSecondChance()
    {
        Menu(offline: false);
        StartBattle();
        // PlayerFalls zeroes health and runs the end check, which offers the second chance instead
        // of ending the battle.
        PlayerFalls();
        Do("tap WatchAd");
        // The second chance brings back 40 health, and the battle goes on.
        Assert.Equal(40, Battle.PlayerA.Health);
        Assert.Contains("place ads=second chance", Log.ToString());
        Assert.False(Config.GameEnded);
    }

    [Fact]
    public void TheEndScreenOpensAChestForAnAd()
    {
        Menu(offline: false);
        StartBattle();
        EndBattle(true);
        // EndScreenGold takes the number after the quoted plus sign on the end screen.
        int gold = EndScreenGold("You Won!");
        Do("tap WatchAd", "wait 6", "tap Collect", "wait 0.1");
        Assert.Contains("Open Chest {place=end_game", Log.ToString());
        // Collecting pays at least the battle gold shown.
        Assert.True(Player.Gold >= gold);
        Assert.StartsWith("MainMenuScreen", Screen());
    }

    [Fact]
    public void OnlineBattlesFindABotThatPlaysLikeAPersonWithoutSecondChances()
    {
        Menu(offline: false, wins: 15);
        // The search text shows before the bot is found; RealBot marks it as an online opponent.
        Assert.Contains("Searching for opponent...", Do("tap OnlinePVP", "tap Fight", "screen"));
        Until(PlayersTurn, 15);
        Assert.True(Battle.PlayerB.GetComponent<BotAI>().RealBot);
        PlayerFalls();
        // Online battles offer no ad second chance.
        Assert.DoesNotContain("[WatchAd]", Screen());
    }

    [Fact]
    public void ALostTournamentRoundIsPlayedAgain()
    {
        Menu(wins: 10);
        Do("tap Tournament", "tap TournamentButton(Clone) 1", "tap Fight");
        Until(PlayersTurn, 20);
        EndBattle(false);
        // A lost round pays nothing.
        Assert.Equal(0, EndScreenGold("You Lost!"));
        Do("tap NextRound");
        Until(PlayersTurn, 20);
        // NextRound replays the same opponent, z_cowboy.
        Assert.Equal("z_cowboy", Battle.PlayerB._settings.Name);
    }

    [Fact]
    public void InterstitialsFollowEverySecondBattleAndBannersShowInBattle()
    {
        Menu(offline: false, matches: 5);
        // Two battles left through Pause: a banner shows in battle, and the exit interstitial
        // comes once, on the second.
        for (int i = 0; i < 2; i++)
        {
            StartBattle();
            Do("tap Pause", "tap Exit");
            Until(() => MainMenuScreen.Instance != null, 2);
        }
        Assert.Contains("Advertising.ShowBannerAd", Log.ToString());
        string log = Log.ToString();
        // Equal first and last indexes mean at most one occurrence, and the next check rules out
        // none.
        Assert.Equal(log.IndexOf("place ads=battle exit, type=interstitial"), log.LastIndexOf("place ads=battle exit, type=interstitial"));
        Assert.NotEqual(-1, log.IndexOf("place ads=battle exit, type=interstitial"));
    }

    [Fact]
    public void AnalyticsReportTheEndOfABattle()
    {
        Menu();
        StartBattle();
        EndBattle(true);
        Assert.Contains("Analytics End game {", Log.ToString());
        Assert.Contains("result game=win", Log.ToString());
    }

    [Fact]
    public void TheDucksRoundEndsWhenItsClockRunsOutAndPaysPerDuck()
    {
        Menu(wins: 5);
        Do("tap Birds", "tap Fight", "wait 2");
        // wins: 5 makes Birds tappable, and it selects the ducks mode.
        Assert.Equal(BattleTypeEnum.Ducks, Config.BattleType);
        // The player's weapon let go just beside the first duck, flying at it.
        Until(() => Object.FindObjectOfType<DuckEnemy>() != null, 10);
        Vector3 duck = Object.FindObjectOfType<DuckEnemy>().transform.position;
        // The weapon starts 0.7 units left of the duck and moves right at 20.
        Release(Player.CurrentCharacter.WeaponData, duck + new Vector3(-0.7f, 0f, 0f), new Vector3(20f, 0f, 0f));
        Assert.Equal(1, Config.Hits);
        // The clock's minute, then the second chance's seven seconds unanswered.
        Until(() => EndGameScreen.Instance != null, 80);
        // Each hit duck pays 5 gold.
        Assert.Equal(5 * Config.Hits, EndScreenGold("You Won!"));
    }

    [Fact]
    public void TheRagdollSceneThrowsTheCharactersFromTheChosenAngle()
    {
        Menu();
        OpenDebugMenu();
        // The last angle, 90: straight to the right.
        Do("tap RagdollDebug", "tap ResetCharacters", "select AngleDropdown 18", "tap Fire");
        // Only the bodies named Body are checked, and there are four. Each must move right at
        // MaxImpactForce divided by its mass, to three decimals.
        Rigidbody2D[] bodies = Object.FindObjectsOfType<Rigidbody2D>().Where(body => body.name == "Body").ToArray();
        Assert.Equal(4, bodies.Length);
        Assert.All(bodies, body => Assert.Equal(Game.Config.GameSettings.MaxImpactForce / body.mass, body.velocity.x, 3));
    }

    [Fact]
    public void ABoxHitHardEnoughBursts()
    {
        Menu();
        Do("tap Play", "tap Boxes", "wait 1");
        // The Boxes mode spawns three boxes.
        Assert.Equal(3, Object.FindObjectsOfType<ExplodableBox>().Length);
        // A drag toward the upper right throws hard enough to burst at least one box into Fragment
        // bodies within 1.2 s.
        Do("drag 900 500 1392 162", "wait 1.2");
        Assert.True(Object.FindObjectsOfType<ExplodableBox>().Length < 3);
        Assert.Contains(Object.FindObjectsOfType<Rigidbody2D>(), body => body.name == "Fragment");
    }
}
