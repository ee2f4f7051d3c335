/*
 * Drives a debug menu. Start fills the level dropdown and both character dropdowns with names from
 * the settings, and the start buttons copy the chosen level and players into the shared
 * BattleConfiguration before loading the battle scene or handing off to GameManager's tutorial.
 * The other buttons act directly on game singletons: they change gold, wins, chests and daily
 * rewards, clear progress, test ads, local notifications and crash reporting, or switch scenes. Ad
 * results come back through callbacks that write into the LastStatus text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class DebugMenuManager : MonoBehaviour
{
    public Text LastStatus;

    public string BattleScene = "BattleScene";

    public LevelsSettings LevelsSettings;
    public GameSettings GameSettings;

    public Dropdown LevelDropdown;
    public Dropdown PlayerADropdown;
    public Dropdown PlayerBDropdown;

    private BattleConfiguration _config;

    private void Start()
    {
        // Replaces any inspector value with the live game settings, so the dropdown names and the
        // GetCharacter lookups use the same list; LevelsSettings still comes from the inspector.
        GameSettings = Singleton<GameManager>.Instance.Config.GameSettings;
        AddLevelOptions(LevelDropdown);
        AddCharacterOptions(PlayerADropdown);
        AddCharacterOptions(PlayerBDropdown);
    }

    public void OpenAllCharacters()
    {
        Singleton<GameManager>.Instance.Config.GameSettings.OpenAllCharacters();
    }

    public void ChangeGold(int value)
    {
        // Zero and negative values go to RemoveGold, which takes the amount to take away.
        if (value > 0)
        {
            Singleton<Player>.Instance.AddGold(value, true);
        }
        else
        {
            Singleton<Player>.Instance.RemoveGold(-value);
        }
    }

    public void TestFBShare()
    {
    }

    void OnHideUnity(bool isGameShown)
    {
    }

    public void ResetDaily()
    {
        // Both the current daily state and the next-day unlock are reset, in that order.
        Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.ResetDaily();
        Singleton<GameManager>.Instance.Config.ChestAndDaily.Daily.ResetDailyUnlockNextDay();
    }

    public void ResetChestsTimer()
    {
        Singleton<GameManager>.Instance.Config.ChestAndDaily.ResetChests();
        Singleton<GameManager>.Instance.Config.ChestAndDaily.UnlockBoostChests();
    }

    public void ClearProgress()
    {
        // Resets each character's unlock and counters first, then the player, chests, daily and
        // statistics, and calls CustomPlayerPrefs.Save last so it runs after all the resets.
        foreach (var character in Singleton<GameManager>.Instance.Config.GameSettings.Characters)
        {
            character.Opened = false;
            character.AdsWatched = 0;
            character.FriendsInvited = 0;
        }
        Singleton<Player>.Instance.ClearProgress();
        ResetChestsTimer();
        ResetDaily();
        Singleton<StatisticsManager>.Instance.ResetStatistics();
        Singleton<GameManager>.Instance.ResetStatistics();
        CustomPlayerPrefs.Save();
    }

    public void StartTutorial()
    {
        // Fills the level and players from the dropdowns before the tutorial flags are set on the
        // same singleton.
        InitGameWithOptions();
        var config = Singleton<BattleConfiguration>.Instance;
        config.BattleType = BattleTypeEnum.Tutorial;
        config.IsTutorial = true;
        // False keeps the config filled above instead of a new one.
        bool initConfig = false;
        Singleton<GameManager>.Instance.StartTutorial(initConfig);
    }

    private void AddLevelOptions(Dropdown dropdown)
    {
        dropdown.ClearOptions();
        var options = new List<string>();
        foreach (var level in LevelsSettings.Levels)
        {
            options.Add(level.Name);
        }
        dropdown.AddOptions(options);
    }

    private void AddCharacterOptions(Dropdown dropdown)
    {
        dropdown.ClearOptions();
        var options = new List<string>();
        foreach (var character in GameSettings.Characters)
        {
            options.Add(character.Name);
        }
        dropdown.AddOptions(options);
    }

    public void RandomStart()
    {
        // Picks the level and both players at random, each drawn separately, then marks the match
        // as a normal battle before the scene loads.
        _config = Singleton<BattleConfiguration>.Instance;
        _config.Level = LevelsSettings.GetRandomLevel();
        _config.PlayerA = GameSettings.GetRandomCharacter();
        _config.PlayerB = GameSettings.GetRandomCharacter();
        _config.BattleType = BattleTypeEnum.Battle;
        _config.IsTutorial = false;

        SceneManager.LoadScene(BattleScene);
    }

    public void ValidateIronSource()
    {
        IronSource.Agent.validateIntegration();
    }

    public void PreloadAds()
    {
    }
    public void ShowVideoAd()
    {
        // Shown until the callback replaces it; when no rewarded ad is ready, ShowVideoForReward
        // calls the callback with false before returning, so the failure text appears at once.
        LastStatus.text = "Loading AD";
        GameAdManager.ShowVideoForReward((success) =>
        {
            if (success)
            {
                LastStatus.text = "AD finished successfully";
            }
            else
            {
                LastStatus.text = "AD is not finished or loaded";
            }
        }, EasyMobile.AdLocation.Settings, "debug");
    }

    public void ResetWin()
    {
        Singleton<StatisticsManager>.Instance.WinsCount = 0;
    }
    
    public void AddWin()
    {
        Singleton<StatisticsManager>.Instance.WinsCount++;
    }

    public void ShowInterstitialVideoAd()
    {
        // An unavailable interstitial also calls back with false right away, after GameAdManager's
        // optional membership popup.
        LastStatus.text = "Loading Interstitial AD";
        GameAdManager.ShowInterstitial((success) =>
        {
            if (success)
            {
                LastStatus.text = "Interstitial finished";
            }
            else
            {
                LastStatus.text = "Interstitial failed";
            }
        }, EasyMobile.AdLocation.Settings, "debug");
    }

    public void ShowNotification()
    {
        EasyMobile.NotificationContent notification = new EasyMobile.NotificationContent();
        // Titles and body texts.
        notification.title = "Test title";
        notification.body = "Test body";
        notification.categoryId = "chest";
        // A zero delay schedules the notification for now; ScheduleNotification uses ten seconds
        // instead.
        var time = new TimeSpan(0, 0, 0);

        // Schedule the notification
        EasyMobile.Notifications.ScheduleLocalNotification(time, notification);
    }

    public void ScheduleNotification()
    {
        EasyMobile.NotificationContent notification = new EasyMobile.NotificationContent();
        // Titles and body texts.
        notification.title = "Test title";
        notification.body = "Test body";
        notification.categoryId = "chest";
        var time = new TimeSpan(0, 0, 10);

        // Schedule the notification
        EasyMobile.Notifications.ScheduleLocalNotification(time, notification);
    }

    protected void InitGameWithOptions()
    {
        _config = Singleton<BattleConfiguration>.Instance;
        // Looks up each selection by the text shown in its dropdown, which Start filled from the
        // same settings lists; each dropdown needs at least one option.
        _config.Level = LevelsSettings.GetLevel(LevelDropdown.options[LevelDropdown.value].text);
        _config.PlayerA = GameSettings.GetCharacter(PlayerADropdown.options[PlayerADropdown.value].text);
        _config.PlayerB = GameSettings.GetCharacter(PlayerBDropdown.options[PlayerBDropdown.value].text);
    }

    public void StartGame()
    {
        InitGameWithOptions();
        // Set after InitGameWithOptions, so a normal battle is not left flagged as a tutorial by
        // an earlier StartTutorial on the shared configuration.
        _config.BattleType = BattleTypeEnum.Battle;
        _config.IsTutorial = false;

        SceneManager.LoadScene(BattleScene);
    }

    public void RagdollDebug()
    {
        SceneManager.LoadScene("Test_Collision");
    }

    public void ReturnToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void DebugSubscription()
    {
        SceneManager.LoadScene("DebugSubscriptionMenu");
    }

    public void TestCrash()
    {
        Fabric.Crashlytics.Crashlytics.Crash();
        Fabric.Crashlytics.Crashlytics.ThrowNonFatal();
    }

    public void SmartBot()
    {
        // Only sets the flag on GameManager; nothing in this menu clears it again.
        Singleton<GameManager>.Instance.SmartBot = true;
    }
}
