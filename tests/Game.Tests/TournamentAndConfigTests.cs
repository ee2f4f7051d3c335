/*
 * Covers tournaments and the remote game config. The tournament test plays rounds through
 * WinRound, saves mid-run, relaunches, then continues from the saved opponent until the cup ends
 * and pays out. The config tests check the values the remote config brings, what an update applied
 * on top of them keeps, and that the local values stay when the server can't be reached.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TournamentAndConfigTests : GameTest
{
    // The tournament's battle against its current opponent, won.
    void WinRound(string opponent)
    {
        // Waits for the player's turn, with a limit of 20, then checks the opponent's name and 60
        // health before ending the battle as a win.
        Until(PlayersTurn, 20);
        Assert.Equal(opponent, Battle.PlayerB._settings.Name);
        Assert.Equal(60, Battle.PlayerB.MaxHealth);
        EndBattle(true);
    }

    [Fact]
    public void ATournamentAdvancesOnWinsAndResumesFromItsSave()
    {
        Menu(offline: false, wins: 10);
        // With 10 wins the cup's gate message shows; the test then enters the button at index 1.
        Assert.Contains("\"Win the Rookie Cup first\"", Do("tap Tournament", "screen"));
        Do("tap TournamentButton(Clone) 1", "tap Fight");
        WinRound("z_cowboy");
        Assert.Equal(1, Config.Tournament.CurrentOpponentIndex);
        // Saving stores the cup's name and the next opponent's index, 1 after one win.
        Do("tap SaveTournament", "tap ExitTournament");
        Assert.Equal("rookie_cup", CustomPlayerPrefs.GetString("SavedTournament"));
        Assert.Equal(1, CustomPlayerPrefs.GetInt("SavedTournamentOpponent"));

        Relaunch();
        Assert.Contains("\"2\"", Do("tap Tournament", "screen"));
        Do("tap ContinueTournament");
        WinRound("z_pirat");
        Do("tap NextRound");
        // After the round that follows the resume, the saved tournament is cleared.
        Assert.False(CustomPlayerPrefs.HasKey("SavedTournament"));
        WinRound("z_baseballer");
        Assert.True(Config.Tournament.Ended);
        Assert.Equal(1, Stats.TournamentLevel);
        // Adds the gold shown on the end screen; claiming must add 1500 more on top of that.
        int gold = Player.Gold + EndScreenGold("You Won!");
        Do("tap ClaimTournament", "wait 2");
        Assert.Equal(gold + 1500, Player.Gold);
        Assert.DoesNotContain("can't be tapped", Do("tap Tournament", "screen"));
    }

    [Fact]
    public void TheRemoteConfigReplacesSettingsDailyPrizesAndCharacters()
    {
        Menu(offline: false);
        GameSettings settings = Game.Config.GameSettings;
        Assert.Equal(3, settings.DisabledAdsBattles);
        Assert.True(settings.IsEnabledReturnVIP);
        ItemConfiguration[] days = Game.Config.ChestAndDaily.Daily.Days;
        // Remote values: three ad-free battles and this daily list, in which day index 3 is a
        // chest worth 0.
        Assert.Equal(new[] { 100, 150, 200, 0, 300, 400, 500 }, days.Select(d => d.Value));
        Assert.Equal(ItemType.Chest, days[3].ItemType);
        Assert.Equal("chest", days[3].Icon.name);

        // Only the characters an update names stay, on its terms.
        JsonUtility.FromJson<GameConfigUpdate>("{\"GameSettings\":{\"DisabledAdsBattles\":6},\"DailyBonus\":[]," +
            "\"Characters\":[{\"Name\":\"z_pirat\",\"OpenType\":0,\"GoldValue\":5},{\"Name\":\"nobody\"}]}").ApplyUpdate();
        // The update replaces the fields it names. The unknown character "nobody" is dropped, and
        // z_pirat takes OpenType 0, which is Gold, at a price of 5.
        Assert.Equal(6, settings.DisabledAdsBattles);
        Assert.Equal("z_pirat", Assert.Single(settings.Characters).Name);
        Assert.True(settings.Characters[0].OpenType == CharacterOpenType.Gold && settings.Characters[0].GoldValue == 5);
    }

    [Fact]
    public void WithoutTheConfigServerTheMenuComesWithTheLocalSettings()
    {
        string hosts = Environment.GetEnvironmentVariable("STANDIN_HOSTS");
        // Points the config host at a local port, so Menu() runs without the remote values.
        Environment.SetEnvironmentVariable("STANDIN_HOSTS", "game-config.example=http://127.0.0.1:1");
        try
        {
            Menu(offline: false);
        }
        finally
        {
            // Restores the previous value even if Menu() throws.
            Environment.SetEnvironmentVariable("STANDIN_HOSTS", hosts);
        }
        // The local values, 4 and 200, differ from the remote ones, 3 and 150.
        Assert.Equal(4, Game.Config.GameSettings.DisabledAdsBattles);
        Assert.Equal(200, Game.Config.ChestAndDaily.Daily.Days[1].Value);
    }
}
