/*
 * Central game tuning asset: it holds character, tournament, event, sound and economy settings and
 * answers lookups over them. Gold rewards are rolled from min and max fields and rounded down to
 * EndGameGoldStep. The character helpers filter the Characters list by enabled, opened or group
 * state. Some helpers read GameManager.Instance.Config.GameSettings rather than this instance, so
 * they see the globally configured asset.
 */
using System;
using System.Collections.Generic;
using SubjectNerd.Utilities;
using UnityEngine;
using UnityEngine.Audio;
using Debug = UnityEngine.Debug;

[Serializable]
[CreateAssetMenu()]
public class GameSettings : ScriptableObject
{
    public GameEvent GetGameEventByType(GameEventType gameEventType)
    {
        for (var i = 0; i < GameEvents.Count; i++)
        {
            if (GameEvents[i].Type == gameEventType)
                return GameEvents[i];
        }

        // Unlike the other lookups, a missing event type throws instead of returning null.
        throw new Exception("Undefined Game Event type: " + gameEventType);
    }

    //--------------------------------------------------------------------- battle settings

    public int GetWinGold()
    {
        // Integer Random.Range excludes the max, so 600..699 is rolled; 657 / 10 * 10 then gives
        // 650. Results run from 600 to 690 in steps of 10, and EndGameGoldStep must be non-zero.
        var gold = UnityEngine.Random.Range(MinWinGold, MaxWinGold);
        gold = gold / EndGameGoldStep * EndGameGoldStep;
        return gold;
    }

    public int GetLostGold()
    {
        var gold = UnityEngine.Random.Range(MinLoseGold, MaxLoseGold);
        gold = gold / EndGameGoldStep * EndGameGoldStep;
        return gold;
    }

    public CharacterData GetBotCharacter()
    {
        var playerCharacterName = Singleton<Player>.Instance.CurrentCharacter.Name;
        var list = new List<string>();
        foreach (var character in Characters)
        {
            // Bots take an enabled character other than the player's current one.
            if (character.Enabled && character.Name != playerCharacterName)
                list.Add(character.Name);

        }

        if (list.Count == 0)
        {
            // With no candidate, the first character is used even if it is disabled or is the
            // player's own.
            return Characters[0];
        }

        // GetCharacter resolves the picked name and returns the first character with that name.
        return GetCharacter(list[UnityEngine.Random.Range(0, list.Count)]);
    }

    public CharacterData GetRandomCharacter()
    {
        // Picks from all characters, disabled ones included.
        return Characters[UnityEngine.Random.Range(0, Characters.Count)];
    }

    public CharacterData SuggestCharacter()
    {
        // Reads the global GameSettings, not necessarily this instance; the first unopened
        // character that can be bought with gold wins, otherwise the player's current one is
        // returned.
        foreach (var i in GameManager.Instance.Config.GameSettings.Characters)
        {
            if (!i.Opened && i.CanBeBoughtWithGold())
            {
                return i;
            }
        }

        return Singleton<Player>.Instance.CurrentCharacter;
    }

    public List<CharacterData> CharactersBySubscription()
    {
        var chars = new List<CharacterData>();
        foreach (var i in GameManager.Instance.Config.GameSettings.Characters)
        {
            // Also reads the global GameSettings and collects every character that
            // IsOpenBySubscription accepts.
            if (i.IsOpenBySubscription())
            {
                chars.Add(i);
            }
        }

        return chars;
    }

    public CharacterData GetCharacter(string name)
    {
        foreach (var i in Characters)
        {
            if (i.Name == name)
            {
                return i;
            }
        }

        // Returns the first match by name, or null.
        return null;
    }

    /// <summary>
    /// only_closed keeps only characters not yet opened; randomized passes the result through
    /// Shuffle.
    /// </summary>
    public List<CharacterData> GetCharacterGroup(string name, bool only_closed = false, bool randomized = true)
    {
        var chars = new List<CharacterData>();
        foreach (var i in Characters)
        {
            if (i.Enabled)
            {
                // A character matches by its group or by its own name, so a character's name alone
                // selects it.
                if (i.Group == name || i.Name == name)
                {
                    if (!only_closed || !i.Opened)
                    {
                        chars.Add(i);
                    }
                }
            }
        }

        if (randomized)
        {
            chars.Shuffle();
        }

        return chars;
    }

    public void OpenAllCharacters()
    {
        foreach (var i in Characters)
        {
            // Unlike CloseAllCharacters, this leaves membership state untouched.
            i.Opened = true;
        }
    }

    public void CloseAllCharacters()
    {
        foreach (var i in Characters)
        {
            i.Opened = false;
        }

        // Closing all characters also clears the forced diamond membership and its expiry date.
        Singleton<StatisticsManager>.Instance.IsForceDiamondMembershipSubscribed = false;
        Singleton<StatisticsManager>.Instance.DiamondMembershipExpiredDate = DateTime.MinValue;
    }

    public TournamentConfiguration GetTournament(string name)
    {
        foreach (var i in Tournaments)
        {
            if (i.Name == name)
            {
                return i;
            }
        }

        return null;
    }

    public TournamentConfiguration GetSavedTournament()
    {
        // Reads the name saved by TournamentConfiguration.Save. With nothing saved, the empty name
        // matches only a tournament whose Name is empty; otherwise the result is null.
        return GetTournament(CustomPlayerPrefs.GetString("SavedTournament", string.Empty));
    }

    /// <summary>
    /// Order matters: the first entry is the bot fallback, and SuggestCharacter returns the
    /// earliest match.
    /// </summary>
    [Reorderable] public List<CharacterData> Characters;

    public List<TournamentConfiguration> Tournaments;

    [MinMaxSlider(1f, 30f)] public Vector2 DismemberForce;
    [MinMaxSlider(0.1f, 2f)] public Vector2 DismemberRotation;
    public GameObject DismemberEffect;
    public AudioClip[] DismemberSound;

    [Header("Game Events")] public float ShowFirstGameEventDelay;
    /// <summary>
    /// GetGameEventByType returns the first entry of a given type, so later entries of the same
    /// type are ignored.
    /// </summary>
    [SerializeField] public List<GameEvent> GameEvents;

    public float BotTutorialDifficulty;

    public AnimationCurve[] AimMotions;
    public Vector2 RealBotDifficulty;
    public Vector2 RealBotThinkTime;
    public Vector2 RealBotAimTime;

    public int DailyGiftMessageMinute;

    [Header("Sounds")] public AudioClip HeadshotSound;
    public AudioClip FatalitySound;
    public AudioClip FinishHimSound;
    public AudioClip ClickSound;
    public AudioClip WinSound;
    public AudioClip LostSound;
    public AudioClip RewardGoldSound;
    public AudioClip RewardCharacterSound;
    public AudioClip PurchaseSound;
    public AudioClip RouletteGoldSound;
    public AudioClip RouletteCharacterSound;
    public AudioClip OpenDaily;
    public AudioClip MoveToNextDayDaily;
    public AudioClip UnlockDaily;

    [Header("Greeting Settings")] [MinMaxSlider(1f, 20f)] public Vector2 ShowcaseGreetingInterval;

    [Header("System Fields")] public GameObject[] Popups;
    public AudioMixer AudioMixer;
    public bool InterstitialAdShowOnlyAfterWin;
    public bool ShowBanner;

    [Header("VIP Screen")] public bool IsEnabledReturnVIP;
    public bool IsEnabledAppStartVIP;
    public bool IsFailInterstitialVIP;
    public bool IsEnabledFirstSessionVIP;

    [Header("Second Chance")] public float SecondChanceTimeout = 7f;
    public float SecondChanceHealthPercent = 0.4f;
    public int SecondChanceGoldPrice = 300;

    [Header("Dismember")] public bool DismemberEnabled = true;

    [Header("End Game")] public float DeadEnemyTimeout = 2.5f;
    public float SkipButtonTimeout = 2.5f;
    /// <summary>
    /// GetWinGold rolls from MinWinGold up to but not including MaxWinGold; the lose range works
    /// the same way.
    /// </summary>
    public int MinWinGold = 600;
    public int MaxWinGold = 700;
    public int MinLoseGold = 200;
    public int MaxLoseGold = 300;
    /// <summary>
    /// Both gold rolls are rounded down to a multiple of this step.
    /// </summary>
    public int EndGameGoldStep = 10;

    [Header("Ducks")] public int GoldPerDuck = 5;
    public int MinMatches = 5;

    [Header("Ragdoll Settings")] public float RagdollCalmTime = 2f;
    public float RagdollBodyWeight = 1f;
    public float MaxImpactForce = 2f;
    public float MaxImpactTorque = 10f;

    [Header("Tutorial Settings")] public float InactivityTutorialTimeout = 20f;
    public float InactivityTutorialShowTimeout = 2.5f;

    [Header("Bot Settings")] [MinMaxSlider(0f, 1f)] public Vector2 BotDifficultyStart = Vector2.zero;
    public float BotDifficultyBattleRamp = 0.1f;
    public float BotDifficultyAfterSecondChance = 0.5f;

    [Header("Bug Report")] public string BugReportEmail = "bugreport@studio.example";
    public string BugReportSubject = "Bugs Zombies vs Humans";

    [Header("AppInvites")] public string ShareName = string.Empty;
    public string ShareTitle = string.Empty;
    public string ShareCaption = string.Empty;
    public string ShareDescription = string.Empty;
    public string AppRequestMessage = "Come play this great game!";
    public string AppInviteAndroidURL = string.Empty;
    public string AppInviteAndroidImage = string.Empty;
    public string AppInviteiOSURL = string.Empty;
    public string AppInviteiOSImage = string.Empty;

    [Header("Notifications")] public int DailyGiftMessageHour = 10;
    public int DailyMessageHour = 9;
    public int DailyMessageMinute = 45;

    [Header("Ad Settings")] public int DisabledAdsBattles = 4;
    public int InterstitialAdShowEachN = 1;
    public bool InterstitialAdShowAfterSettings = true;
    public bool InterstitialAdShowAfterGame = true;

    [Header("OtherSettings")] public int ShowRateRequestAfterNWins = 2;
    public int OpenDucksWins = 5;
    public int OpenTournamentWins = 10;
    public int OpenMultiplayerWins = 15;
    /// <summary>
    /// IAPShopItem's DoubleGold purchase copies this value into the player's remaining double-gold
    /// matches.
    /// </summary>
    public int DoubleGoldMatches = 99999999;
}
