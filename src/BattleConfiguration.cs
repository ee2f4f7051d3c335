using System;
using UnityEngine;

/// <summary>
/// The battle set up in the menu and its results, carried across scene loads: the menus fill the
/// setup, the battle scene fills the results, and the main menu reads them back.
/// </summary>
public class BattleConfiguration : Singleton<BattleConfiguration>
{
    #region Setup
    public BattleTypeEnum BattleType;
    public bool IsTutorial;
    public LevelConfiguration Level;
    public CharacterData PlayerA;
    public CharacterData PlayerB;
    public TournamentConfiguration Tournament;
    public DucksConfiguration Ducks;
    #endregion

    #region Results
    public int Hits;
    public int Misses;
    public int Headshots;
    public bool FirstHit;
    public bool Fatality;
    public bool SecondChance;
    public bool PlayerWon;
    public bool GameEnded;
    public bool GameLeft;
    public DateTime BattleEndDateTime;
    #endregion

    private DateTime _battleStartDateTime;

    /// <summary>
    /// Clears the results of the previous battle and starts the clock for this one.
    /// </summary>
    public void InitBattleConfiguration()
    {
        Hits = 0;
        Misses = 0;
        Headshots = 0;
        FirstHit = false;
        Fatality = false;
        SecondChance = false;
        PlayerWon = false;
        GameEnded = false;
        GameLeft = false;
        _battleStartDateTime = DateTime.Now;
    }

    /// <summary>
    /// A classic battle on a random level, the current character against a bot, for a battle
    /// scene started without the menu.
    /// </summary>
    public static BattleConfiguration CreateDebugConfiguration()
    {
        GameConfiguration config = Singleton<GameManager>.Instance.Config;
        BattleConfiguration battle = Instance;
        battle.BattleType = BattleTypeEnum.Battle;
        battle.IsTutorial = false;
        battle.Level = config.Levels.GetRandomLevel();
        battle.PlayerA = Singleton<Player>.Instance.CurrentCharacter;
        battle.PlayerB = config.GameSettings.GetBotCharacter();
        return battle;
    }

    public static BattleConfiguration CreateDebugDucksConfiguration()
    {
        BattleConfiguration battle = Instance;
        battle.BattleType = BattleTypeEnum.Ducks;
        battle.IsTutorial = false;
        battle.Ducks = Resources.Load<DucksConfiguration>("Ducks/DucksGame");
        battle.Level = Singleton<GameManager>.Instance.Config.Levels.GetLevel(battle.Ducks.LevelName);
        battle.PlayerA = Singleton<Player>.Instance.CurrentCharacter;
        battle.PlayerB = null;
        return battle;
    }

    /// <summary>
    /// The first tournament of GameSettings from its first opponent.
    /// </summary>
    public static BattleConfiguration CreateDebugTournamentConfiguration()
    {
        GameConfiguration config = Singleton<GameManager>.Instance.Config;
        BattleConfiguration battle = Instance;
        battle.BattleType = BattleTypeEnum.Tournament;
        battle.IsTutorial = false;
        battle.Level = config.Levels.GetRandomLevel();
        battle.Tournament = config.GameSettings.Tournaments[0];
        battle.Tournament.ResetTournament();
        battle.Tournament.PlayerCharacter = Singleton<Player>.Instance.CurrentCharacter;
        battle.PlayerA = battle.Tournament.PlayerCharacter;
        battle.PlayerB = battle.Tournament.CurrentOpponent.Character;
        return battle;
    }

    /// <summary>
    /// A finished tutorial reports as its end step, any other battle as a game end.
    /// </summary>
    public void SendGameEndAnalytics()
    {
        if (IsTutorial)
        {
            Singleton<AnalyticsManager>.Instance.TutorialFinishedEvent(GetGameEndParams(false));
        }
        else
        {
            Singleton<AnalyticsManager>.Instance.GameEndEvent(GetGameEndParams(false));
        }
    }

    public void SendGameExitAnalytics()
    {
        Singleton<AnalyticsManager>.Instance.GameEndEvent(GetGameEndParams(true));
    }

    GameEndEventParams GetGameEndParams(bool isExit)
    {
        int shots = Hits + Misses;
        return new GameEndEventParams
        {
            GameType = BattleType,
            Character = PlayerA.Name,
            Duration = (int)(BattleEndDateTime - _battleStartDateTime).TotalSeconds,
            NumberOfShots = shots,
            Accuracy = shots > 0 ? (float)Hits / shots : 0f,
            TotalGames = Singleton<StatisticsManager>.Instance.MatchesCount,
            Fatality = Fatality,
            Win = PlayerWon,
            IsExit = isExit
        };
    }
}
