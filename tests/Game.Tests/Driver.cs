using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh engine with the start program's content on its own save folder, and
/// drives it with the start program's commands; the log is captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string _folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    bool _offline;
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        EngineHost.Log = Log;
        // The string table is static and loaded once; each run starts in the default language.
        LanguageSettings.CurrentLanguage = "en";
    }

    protected static GameManager Game => Singleton<GameManager>.Instance;
    protected static StatisticsManager Stats => Singleton<StatisticsManager>.Instance;
    protected static Player Player => Singleton<Player>.Instance;
    protected static BattleConfiguration Config => Singleton<BattleConfiguration>.Instance;
    protected static BattleManager Battle => BattleManager.Instance;

    // The engine set up on the save folder: saved keys may be written before Launch.
    protected void Setup(bool offline = true)
    {
        _offline = offline;
        if (!offline && Environment.GetEnvironmentVariable("STANDIN_HOSTS") == null)
        {
            Environment.SetEnvironmentVariable("STANDIN_HOSTS", "game-config.example=" + GameConfigServer.Start());
        }
        StartGame.Setup(_folder, offline);
    }

    // The preload scene, then frames until the main menu is open, or what else is awaited.
    protected void Launch(Func<bool> until = null)
    {
        SceneManager.LoadScene(DebugScenes.Preload);
        Until(until ?? (() => MainMenuScreen.Instance != null), 10);
    }

    // The app quit and started again on the same save.
    protected void Relaunch()
    {
        EngineHost.Quit();
        Setup(_offline);
        Launch();
    }

    // A returning player at the main menu: tutorial done, the first character open.
    protected void Menu(bool offline = true, int matches = 1, int gold = 0, int wins = 0)
    {
        Setup(offline);
        Returning(matches, gold, wins);
        Launch();
    }

    protected static void Returning(int matches = 1, int gold = 0, int wins = 0)
    {
        CustomPlayerPrefs.SetBool("TutorialStarted", true);
        CustomPlayerPrefs.SetBool("FirstRun", false);
        CustomPlayerPrefs.SetInt("MatchesCount", matches);
        CustomPlayerPrefs.SetInt("Gold", gold);
        CustomPlayerPrefs.SetInt("WinsCount", wins);
        Resources.Load<GameSettings>("GameSettings").Characters[0].Opened = true;
    }

    // From the main menu, the settings' secret code to the debug menu.
    protected static string OpenDebugMenu()
    {
        return Do("tap Settings", "tap CodeR", "tap CodeR", "tap CodeL", "tap CodeR", "tap CodeL", "tap CodeL", "tap CodeL");
    }

    // From the main menu, a classic battle up to the player's first turn.
    protected void StartBattle()
    {
        Do("tap Play", "tap Fight");
        Until(PlayersTurn, 15);
    }

    protected static bool PlayersTurn()
    {
        return Battle != null && Battle.CurrentPlayer != null && Battle.CurrentPlayer == Battle.PlayerA;
    }

    // The battle ends as BattleManager ends it (a loss as the player's fatal hit leaves it, with
    // whatever follows), and the main menu opens its end screen.
    protected void EndBattle(bool won)
    {
        if (won)
        {
            Battle.EndGame(true);
        }
        else
        {
            PlayerFalls();
        }
        Until(() => EndGameScreen.Instance != null && EndGameScreen.Instance.gameObject.activeInHierarchy, 30);
    }

    // The player's weapon let go at that point with that velocity, as a throw releases it.
    protected static void Release(WeaponData weapon, Vector3 from, Vector3 velocity)
    {
        GameObject thrown = UnityEngine.Object.Instantiate(weapon.WeaponPrefab, from, Quaternion.identity);
        Projectile projectile = thrown.GetComponent<Projectile>();
        projectile.Attacker = Player.CurrentCharacter;
        projectile.WeaponData = weapon;
        projectile.BattleManager = Battle;
        thrown.GetComponent<Rigidbody2D>().isKinematic = false;
        projectile.Fire(velocity, 1f, 0f);
        Do("wait 0.5");
    }

    // The player's health gone, as a fatal hit leaves it, and the check after the throw.
    protected static void PlayerFalls()
    {
        Battle.PlayerA.Health = 0;
        Battle.CheckForEndGame();
    }

    // The end screen's title, and the gold it shows.
    protected static int EndScreenGold(string title)
    {
        string screen = Screen();
        Assert.Contains("\"" + title + "\"", screen);
        return int.Parse(screen.Split("\"+")[1].Split(' ')[0]);
    }

    // Frames until the condition holds, at most that much game time.
    protected static void Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.1f)
        {
            EngineHost.Run(0.1f);
        }
        Assert.True(condition());
    }

    // The commands' answers; a tap that finds no button to tap fails the test.
    protected static string Do(params string[] commands)
    {
        string[] answers = commands.Select(Program.Answer).ToArray();
        Assert.DoesNotContain(answers, a => a.StartsWith("no button") || a.EndsWith("can't be tapped"));
        return string.Join("\n", answers);
    }

    protected static string Screen()
    {
        return Program.Answer("screen");
    }

    public void Dispose()
    {
        EngineHost.Log = Console.Out;
        if (Directory.Exists(_folder))
        {
            Directory.Delete(_folder, true);
        }
    }
}
