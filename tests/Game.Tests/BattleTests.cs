/*
 * Checks damage, second chances, end-of-battle pay and level generation by placing weapons
 * directly rather than aiming them. Throw finds a weapon by name among every character's weapons
 * and hands it to GameTest's Release. ThrowAt aims an axe at a bot part found by Part's recursive
 * search. Between throws the tests reset health and wait a few seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    static void Throw(string weapon, Vector3 from, Vector3 velocity)
    {
        // First throws when no character carries that weapon; when several carry it, the first one
        // is taken.
        Release(Game.Config.GameSettings.Characters.Select(c => c.WeaponData).First(w => w.name == weapon), from, velocity);
    }

    // An axe flying at the bot's part from 0.8 units to its left.
    internal static void ThrowAt(string part, float speed)
    {
        Throw("Axe", Part(Battle.PlayerB.transform, part).position + new Vector3(-0.8f, 0f, 0f), new Vector3(speed, 0f, 0f));
    }

    static Transform Part(Transform root, string name)
    {
        // Depth-first: the root itself if the name matches, otherwise the first match among its
        // children's subtrees, or null when there is none.
        return root.name == name ? root : root.Cast<Transform>().Select(child => Part(child, name)).FirstOrDefault(part => part != null);
    }

    [Fact]
    public void HitsDoContactHeadshotAndSplashDamage()
    {
        Menu();
        StartBattle();
        // Flat ground, so the bomb bursts level with the bot wherever the hits leave it.
        Battle.Level.GenerateLevel(true);
        Character b = Battle.PlayerB;
        // Puts the bot back on its spawn point on the flat level.
        b.transform.position = Battle.Level.PlayersPositions[1];
        // Full contact damage at 20 and above, twice that on the head.
        ThrowAt("head", 20f);
        // A head hit at 20 takes 80 (100 to 20); a body hit at 25 takes 40 (100 to 60).
        Assert.Equal(20, b.Health);
        Assert.Equal(1, Stats.HeadshotsCount);
        Do("wait 3");
        // Health is reset so each hit is measured from 100.
        b.Health = 100;
        ThrowAt("body", 25f);
        Assert.Equal(60, b.Health);
        Assert.Equal(1, Stats.BodyshotsCount);
        // Too slow to hurt.
        Do("wait 3");
        ThrowAt("head", 4f);
        Assert.Equal(60, b.Health);

        // A bomb bursting on the ground a unit away does about half its splash damage, and the
        // health stops at zero.
        Do("wait 3");
        b.Health = 100;
        int splashes = Stats.SplashDamageCount;
        // The bomb drops from one unit right and half a unit up onto the ground beside the bot.
        Throw("Bomb", b.transform.position + new Vector3(1f, 0.5f, 0f), new Vector3(0f, -5f, 0f));
        // The 85 to 90 range means 10 to 15 damage.
        Assert.InRange(b.Health, 85, 90);
        Assert.Equal(splashes + 1, Stats.SplashDamageCount);
        // At 5 health, the next bomb leaves 0, and the player's own health stays at 100.
        b.Health = 5;
        Throw("Bomb", b.transform.position + new Vector3(1f, 0.5f, 0f), new Vector3(0f, -5f, 0f));
        Assert.Equal(0, b.Health);
        Assert.Equal(100, Battle.PlayerA.Health);
    }

    [Fact]
    public void ALostBattleOffersOneSecondChanceAndPaysLittle()
    {
        // 300 gold buys the second chance exactly, leaving 0.
        Menu(offline: false, gold: 300);
        StartBattle();
        PlayerFalls();
        Do("tap BuySecondChance");
        Assert.Equal(0, Player.Gold);
        Assert.Equal(40, Battle.PlayerA.Health);

        // A second fall offers no second chance, and without input the end screen comes within 30
        // s.
        PlayerFalls();
        Assert.DoesNotContain("[WatchAd]", Screen());
        Until(() => EndGameScreen.Instance != null, 30);
        Assert.False(Config.PlayerWon);
        Assert.Equal(1, Stats.LosesCount);
        int gold = EndScreenGold("You Lost!");
        // Losing pays 200 to 300 in steps of 10, credited only when Skip leaves the end screen.
        Assert.InRange(gold, 200, 300);
        Assert.Equal(0, gold % 10);
        Assert.Equal(0, Player.Gold);
        Do("wait 3", "tap Skip");
        Assert.Equal(gold, Player.Gold);
    }

    [Fact]
    public void TheDucksSecondChanceForGoldPutsItsSecondsOnTheClock()
    {
        Menu(wins: 5, gold: 300);
        Do("tap Birds", "tap Fight");
        // The second chance comes when the ducks clock runs out, within 70 s.
        Until(() => Config.SecondChance, 70);
        Do("tap BuySecondChance");
        Assert.Equal(0, Player.Gold);
        // The bought seconds are on the clock, with at most one second spent.
        Assert.InRange(Object.FindObjectOfType<DucksManager>().SecondsLeft, Config.Ducks.BonusSecondsForAd - 1, Config.Ducks.BonusSecondsForAd);
        Do("wait 1");
        Assert.False(Config.GameEnded);
    }

    [Fact]
    public void WithoutTheGoldTheSecondChanceIsAnAdUntilTheTimeRunsOut()
    {
        // 299 gold is one short, so only the ad is offered; left unanswered for 8 s, the battle
        // ends lost.
        Menu(offline: false, gold: 299);
        StartBattle();
        PlayerFalls();
        string screen = Screen();
        Assert.Contains("[WatchAd]", screen);
        Assert.DoesNotContain("[BuySecondChance]", screen);
        Do("wait 8");
        Assert.True(Config.GameEnded);
        Assert.False(Config.PlayerWon);
    }

    [Fact]
    public void AWonBattlePaysItsGoldWhenThePlayerLeavesTheEndScreen()
    {
        Menu(gold: 50);
        StartBattle();
        EndBattle(true);
        // Menu's default of 1 match becomes 2 with the win.
        Assert.Equal((1, 2), (Stats.WinsCount, Stats.MatchesCount));
        int gold = EndScreenGold("You Won!");
        // A win pays 600 to 700, added to the 50 only at Skip.
        Assert.InRange(gold, 600, 700);
        Assert.Equal(50, Player.Gold);
        Do("wait 3", "tap Skip");
        Assert.Equal(50 + gold, Player.Gold);
    }

    [Fact]
    public void LevelsFollowTheirSeedAndPutThePlayersOnFlatGround()
    {
        Menu();
        StartBattle();
        Level level = Battle.Level;
        // The points and positions are copied before the level is regenerated.
        var points = level.LevelPoints.ToList();
        var players = level.PlayersPositions.ToList();
        Assert.Equal(players[0], Battle.PlayerA.transform.position);
        Assert.Equal(players[1], Battle.PlayerB.transform.position);
        Assert.True(players[0].x < players[1].x);
        foreach (Vector3 player in players)
        {
            // Each player stands inside an allowed spawn span at that span's exact height.
            Assert.Contains(level.AllowedSpawnPlace, place => place.Start.x <= player.x && player.x <= place.End.x && place.Start.y == player.y);
        }

        // The same seed reproduces the points and positions; a changed seed changes the points.
        level.GenerateLevel();
        Assert.Equal(points, level.LevelPoints);
        Assert.Equal(players, level.PlayersPositions);
        level.RandomSeed++;
        level.GenerateLevel();
        Assert.NotEqual(points, level.LevelPoints);

        // GenerateLevel(true) makes flat ground: every point and position shares the first point's
        // height.
        level.GenerateLevel(true);
        float ground = level.LevelPoints[0].y;
        Assert.All(level.LevelPoints.Concat(level.PlayersPositions), point => Assert.Equal(ground, point.y));
    }
}
