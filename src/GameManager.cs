/*
 * Coordinates the game session as a persistent singleton. It loads configuration assets, decides
 * when ads, rating requests, deals and subscription offers may appear, and instantiates popups
 * from a named prefab list. It also fills the shared BattleConfiguration singleton before loading
 * a battle, ducks or boxes scene or showing a tournament pregame popup. Start must run first on
 * the surviving instance: it creates the Messages list, loads Config and the player, and applies
 * the saved audio state that the other methods rely on. Persistent flags and counters live in
 * CustomPlayerPrefs, while WonCharacter and OldCurrentScreen only last for the current run.
 */
using EasyMobile;
using System;
using UnityEngine.UI.Extensions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Asset bundle with levels, chest and daily settings, shop and game settings; if it is
    /// unassigned, CheckForConfig builds it from Resources.
    /// </summary>
    public GameConfiguration Config;
    /// <summary>
    /// Tracks every popup opened through ShowMessage so that CloseMessages can close them together;
    /// it is created in Start, so ShowMessage needs Start to have run.
    /// </summary>
    [HideInInspector]
    public List<MessagePopup> Messages;

    #region Scenes
    /// <summary>
    /// In-memory flag only; ResetStatistics clears it together with the persisted FirstSessionRun.
    /// </summary>
    public bool FirstRun = true;
    public string BattleScene = "BattleScene";
    public string DucksScene = "DucksScene";
    public string BoxesScene = "BoxesScene";
    #endregion

    /// <summary>
    /// Not serialized: Start loads it from CustomPlayerPrefs, and UpdateAudioMixer writes it back.
    /// </summary>
    [HideInInspector]
    [NonSerialized]
    public bool MusicEnabled = true;
    [HideInInspector]
    [NonSerialized]
    public bool SoundEnabled = true;

    #region Configuration

    /// <summary>
    /// When true, UpdateAudioMixer picks the Mute snapshot whatever the music and sound flags say.
    /// </summary>
    [HideInInspector]
    public bool GameMuted = false;
    /// <summary>
    /// Set once a character has been won this run, so SuggestCharacter leaves the player's new
    /// character in place; StartGame and StartBoxes clear it.
    /// </summary>
    [HideInInspector]
    public bool WonCharacter = false;
    public Player Player;
    public bool SmartBot;

    /// <summary>
    /// Finds the active Menu each call and returns its ToString, or an empty name where no Menu
    /// object is in the scene.
    /// </summary>
    public static string CurrentScreen
    {
        get
        {
            Menu menu = FindObjectOfType<Menu>();
            return menu == null ? string.Empty : menu.ToString();
        }
    }

    #endregion

    #region Session statistics
    /// <summary>
    /// Persisted under the "FirstRun" key, read with a default of true, so a fresh install counts
    /// as a first session until ResetStatistics stores false.
    /// </summary>
    public bool FirstSessionRun
    {
       get
        {
            return CustomPlayerPrefs.GetBool("FirstRun", true);
        }
       set
        {
            CustomPlayerPrefs.SetBool("FirstRun", value);       
        }
    }
    #endregion



    public BattleTypeEnum SelectedGameType = BattleTypeEnum.Battle;
    
    /// <summary>
    /// Starts with an empty delegate, so SetCurrentCharacter can raise it even when nothing has
    /// subscribed.
    /// </summary>
    public static event Action<CharacterData> OnCharacterChange = delegate {};

    /// <summary>
    /// Leaves only the first character in GameSettings.Characters open; ShowTutorialIfNeed calls it
    /// before the first tutorial.
    /// </summary>
    public void FirstRunInitialize()
    {
        Config.GameSettings.CloseAllCharacters();
        Config.GameSettings.Characters[0].Opened = true;
    }

    

    /// <summary>
    /// When the app regains focus on a menu scene (one with a MenuManager), the return-VIP setting
    /// is on and no subscription popup is already shown, the membership offer is tried with the
    /// "return" place.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        SubscriptionPopup subPopup = FindObjectOfType<SubscriptionPopup>();
        if (hasFocus && FindObjectOfType<MenuManager>() != null
            && GameManager.Instance.Config.GameSettings.IsEnabledReturnVIP
            && subPopup == null)
        {
            ShowDiamondMembershipSubscriptionPopup("return");
        }
    }

    /// <summary>
    /// Builds Config from Resources assets only when none is assigned, so methods such as
    /// CanShowAds can run even before Start.
    /// </summary>
    private void CheckForConfig()
    {
        if (Config == null)
        {
            Config = new GameConfiguration();
            Config.Levels = Resources.Load<LevelsSettings>("Levels");
            Config.ChestAndDaily = Resources.Load<ChestAndDailySettings>("ChestAndDailySettings");
            Config.Shop = Resources.Load<ShopSettings>("ShopSettings");
            Config.GameSettings = Resources.Load<GameSettings>("GameSettings");
        }
    }

    /// <summary>
    /// Checks in order: the debug flag, then a purchased ad removal, then the match count. Ads stay
    /// off while MatchesCount is at or below DisabledAdsBattles; for example, with a limit of 3,
    /// match 3 gives false and match 4 gives true.
    /// </summary>
    public bool CanShowAds()
    {
        CheckForConfig();

        if(CustomPlayerPrefs.GetBool("DEBUG_ADS_DISABLED", false))
        {
            Debug.Log("ADs Disabled by debug var");
            return false;
        }
        if (Singleton<StatisticsManager>.Instance.AdsRemoved)
        {
            Debug.Log("ADs Disabled using IAP");
            return false;
        }
        if(Singleton<StatisticsManager>.Instance.MatchesCount <= Config.GameSettings.DisabledAdsBattles)
        {
            Debug.Log("ADs Disabled by low matches count: "+ Singleton<StatisticsManager>.Instance.MatchesCount);

            return false;
        }
        Debug.Log("ADs Enabled");

        return true;
    }

    public bool CanShowBanner()
    {
        if (!CanShowAds()) return false;
        if (!Config.GameSettings.ShowBanner) return false;
        return true;
    }

    /// <summary>
    /// Post-tutorial screens never get an interstitial, and with InterstitialAdShowOnlyAfterWin
    /// only "after_battle_won" qualifies. The "BattlesSinceAd" counter defaults to 1 and is only
    /// read and reset here. With InterstitialAdShowEachN = 3, a stored count of 3 returns true and
    /// resets it to 1.
    /// </summary>
    public bool CanShowInterstitialAd(string screen)
    {
        if (!CanShowAds()) return false;

        if (Config.GameSettings.InterstitialAdShowOnlyAfterWin && screen != "after_battle_won") return false;
        if (screen == "after_tutorial") return false;

        if (Config.GameSettings.InterstitialAdShowEachN <= CustomPlayerPrefs.GetInt("BattlesSinceAd", 1))
        {
            CustomPlayerPrefs.SetInt("BattlesSinceAd", 1);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Asks for a store review when SessionWins is a whole multiple of ShowRateRequestAfterNWins,
    /// for example after wins 3, 6 and 9 when it is 3, and only if the store allows a request.
    /// </summary>
    public void ShowRatingRequest()
    {
        if(Singleton<StatisticsManager>.Instance.SessionWins % Config.GameSettings.ShowRateRequestAfterNWins == 0)
        {
            if (StoreReview.CanRequestRating())
            {
                Singleton<AnalyticsManager>.Instance.RateApp();
                StoreReview.RequestRating();
            }
        }
    }

    /// <summary>
    /// Prefers the store's localized price text and falls back to the catalog's Price string; if
    /// there is neither, it returns an empty string.
    /// </summary>
    public static string GetProductLocalizedString(string codename)
    {

        var item = EasyMobile.InAppPurchasing.GetIAPProductByName(codename);
        var retrievedProductMetadata = InAppPurchasing.GetProductLocalizedData(codename);
        if(retrievedProductMetadata != null)
        {
            return retrievedProductMetadata.localizedPriceString;

        }else if(item != null && item.Price != string.Empty)
        {
            return item.Price;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Uses the same fallback order as GetProductLocalizedString; if the catalog price fails to
    /// parse, TryParse leaves price at 0, so 0 is returned.
    /// </summary>
    public static decimal GetProductLocalizedPrice(string codename)
    {
        var item = EasyMobile.InAppPurchasing.GetIAPProductByName(codename);
        var retrievedProductMetadata = InAppPurchasing.GetProductLocalizedData(codename);
        if (retrievedProductMetadata != null)
        {
            return retrievedProductMetadata.localizedPrice;

        }
        else if (item != null && item.Price != string.Empty)
        {
            decimal price;
            decimal.TryParse(item.Price, out price);

            return price;
        }
        else
        {
            return 0;
        }
    }

    public static string GetProductCurrency(string codename)
    {
        var item = EasyMobile.InAppPurchasing.GetIAPProductByName(codename);
        var retrievedProductMetadata = InAppPurchasing.GetProductLocalizedData(codename);
        if (retrievedProductMetadata != null)
        {
            // The character class strips every digit, '.' and '|' from the localized price text,
            // so "$4.99" yields "$".
            return Regex.Replace(retrievedProductMetadata.localizedPriceString, @"[\d|.]", "");

        }
        else if (item != null && item.Price != string.Empty)
        {
            decimal price;
            decimal.TryParse(item.Price, out price);

            return string.Empty;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Keeps this object across scene loads and destroys any later copy; the early return stops a
    /// copy from running the setup again.
    /// </summary>
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        if (GameManager.Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Messages = new List<MessagePopup>();

        // Config must exist before UpdateAudioMixer, because that method reads the AudioMixer from
        // GameSettings.
        CheckForConfig();

        Debug.Log("Starting Gamemanager");
        Player = Player.Instance;
        Debug.Log("Player loaded");

        Singleton<StatisticsManager>.Instance.TotalSessionCount++;
        Debug.Log("Total Sessions Increased");

        Debug.Log("Game Ads Init");
        GameAdManager.Init();

        Debug.Log("Checking Music and Sound");
        MusicEnabled = CustomPlayerPrefs.GetBool("MusicEnabled", true);
        SoundEnabled = CustomPlayerPrefs.GetBool("SoundEnabled", true);

        if(CustomPlayerPrefs.GetBool("DEBUG_AD_DISABLED", true))
        {
            CustomPlayerPrefs.SetBool("DEBUG_AD_DISABLED", true);
        }

        Debug.Log("Updating Audio Mixer");
        UpdateAudioMixer();

        // Waits one second before calling PreloadInterstitial, which rechecks CanShowAds before
        // loading.
        Invoke("PreloadInterstitial", 1);


        SuggestCharacter();
        CheckAndAskForNotifications();
        if(Singleton<StatisticsManager>.Instance.LaunchedFirstTime)
        {
            Singleton<AnalyticsManager>.Instance.FirstStartEvent();
            StartCoroutine(CheckIfNotificationsEnabled());
        } else
        {
            Singleton<AnalyticsManager>.Instance.StartAppEvent();
        }

    }

    void PreloadInterstitial()
    {
        if (CanShowAds())
        {
            GameAdManager.PreloadInterstitial();
        }
    }

    /// <summary>
    /// Acts only when a "CurrentCharacter" showcase object is in the scene and no character was won
    /// this run; it replaces the player's current character with the one GameSettings suggests.
    /// </summary>
    public void SuggestCharacter()
    {
        GameObject char_show = GameObject.Find("CurrentCharacter");
        if (char_show != null && !WonCharacter)
        {
            Singleton<Player>.Instance.CurrentCharacter = Singleton<GameManager>.Instance.Config.GameSettings.SuggestCharacter();
            char_show.GetComponent<CurrentCharacterShowcase>().UpdateCharacter(false);
        }
    }

    public void ShowNewCharacter()
    {
        WonCharacter = true;
        GameObject char_show = GameObject.Find("CurrentCharacter");
        if (char_show != null)
        {
            char_show.GetComponent<CurrentCharacterShowcase>().UpdateCharacter(false);
            char_show.GetComponent<CurrentCharacterShowcase>().SpineController.Greetings();
        }
    }
    /// <summary>
    /// Looks up the character by RealName, unlocks it, makes it current and sets WonCharacter, so a
    /// later SuggestCharacter does not replace it before the showcase greets it.
    /// </summary>
    public void AddNewCharacter(string RealName)
    {
        CharacterData config = Singleton<GameManager>.Instance.Config.GameSettings.GetCharacter(RealName);
        config.Opened = true;
        Singleton<Player>.Instance.CurrentCharacter = config;
        Singleton<GameManager>.Instance.WonCharacter = true;
        Singleton<GameManager>.Instance.ShowNewCharacter();
    }

    /// <summary>
    /// Notifications are scheduled when the app goes to the background, not when it resumes.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // send notifs
            LocalNotification.SetupNotifications();
        }
    }

    void OnApplicationQuit()
    {
        Singleton<AnalyticsManager>.Instance.CloseAppEvent();
        // send notif about playing
        LanguageSettings.DumpUnknownStrings();
        LocalNotification.SetupNotifications();
    }

    /// <summary>
    /// Enables notifications only the first time (no stored key) or when ignore_setting forces it.
    /// </summary>
    public void CheckAndAskForNotifications(bool ignore_setting=false)
    {
        if(!CustomPlayerPrefs.HasKey("show_notifications") || ignore_setting)
        {
            CustomPlayerPrefs.SetBool("show_notifications", true, true);
        }
    }

    bool _checkingForNotifications = false;
    float _checkingForNotificationsTimeout = 1f;
    float _checkingForNotificationsTimer = 1f;


    /// <summary>
    /// Runs only on the first launch; after the one-second timeout it reports notifications as
    /// enabled to analytics and stores the setting.
    /// </summary>
    IEnumerator CheckIfNotificationsEnabled()
    {
        yield return new WaitForSeconds(_checkingForNotificationsTimeout);

        Singleton<AnalyticsManager>.Instance.PushNotificationStatus(true);
        CustomPlayerPrefs.SetBool("show_notifications", true, true);
    }

    /// <summary>
    /// Maps the two flags to a mixer snapshot and fades to it over 0.5 seconds; for example, music
    /// off and sound on selects "Only Sound". GameMuted is checked last, so it overrides every
    /// other choice.
    /// </summary>
    public void UpdateAudioMixer()
    {
        const string STATE_ALL = "All";
        const string STATE_SOUND = "Only Sound";
        const string STATE_MUSIC = "Only Music";
        const string STATE_MUTE = "Mute";
        string state = STATE_ALL;
        if (MusicEnabled && SoundEnabled) state = STATE_ALL;
        if (!MusicEnabled && SoundEnabled) state = STATE_SOUND;
        if (MusicEnabled && !SoundEnabled) state = STATE_MUSIC;
        if (!MusicEnabled && !SoundEnabled) state = STATE_MUTE;
        if (GameMuted) state = STATE_MUTE;

        Config.GameSettings.AudioMixer.FindSnapshot(state).TransitionTo(0.5f);

        CustomPlayerPrefs.SetBool("MusicEnabled", MusicEnabled);
        CustomPlayerPrefs.SetBool("SoundEnabled", SoundEnabled);
    }

    /// <summary>
    /// When the double-gold battle counter has reached DoubleGoldMatches, the counter is cleared
    /// and the double-gold popup is shown. That popup is driven through its RemoveAdsPopup
    /// component. In every other case the current deal is offered.
    /// </summary>
    public void ShowDealAfterGameEnd()
    {
        int matches = Singleton<StatisticsManager>.Instance.MatchesCount;

        if(Config.Shop.DoubleGoldBattles() >= Config.Shop.DoubleGoldMatches)
        {
            Config.Shop.ClearDoubleGoldBattles();
            GameObject popup = ShowPopup("DoubleGoldPopup");
            RemoveAdsPopup cmp = popup.GetComponent<RemoveAdsPopup>();
            cmp.ShowPopup();
        } else
        {

            ShowDeal();
        }
    }

    public void ShowRemoveAds()
    {
        GameObject popup = ShowPopup("RemoveAdsPopup");
        RemoveAdsPopup cmp = popup.GetComponent<RemoveAdsPopup>();
        cmp.ShowPopup();
    }

    [ContextMenu("Test Deal")]
    public void Testdeal()
    {
        Singleton<StatisticsManager>.Instance.MatchesCount++;
        foreach (Deal deal in Config.Shop.Deals)
        {           
            Debug.LogFormat("Deal {0}: {1}", deal.Name, deal.BattleCount());            
        }
        Deal currentDeal = Config.Shop.GetCurrentDeal();
        if (currentDeal != null)
        {
            Debug.LogFormat("Current Deal: {0}", currentDeal.Name);
        }
        else
        {
            Debug.LogFormat("Current Deal: None");
        }
    }

    /// <summary>
    /// Does nothing when there is no current deal. A deal's own SpecialPopup prefab takes
    /// precedence over the generic "DealPopup", and the deal is passed in only if the spawned popup
    /// has a DealPopup component.
    /// </summary>
    public void ShowDeal()
    {
        Deal deal = Config.Shop.GetCurrentDeal();
        if (deal != null)
        {
            DealPopup cmp = null;
            if (deal.SpecialPopup != null)
            {
                cmp = ShowPopup(deal.SpecialPopup).GetComponent<DealPopup>();
            }
            else
            {
                cmp = ShowPopup("DealPopup").GetComponent<DealPopup>();
            }
            if (cmp != null)
            {
                cmp.ShowPopup(deal);
            }
        }        
    }

    public void ShowError(string message)
    {
        ShowMessage("Error", message);
    }

    public void ShowMessage(string title, string message, bool allow_to_close = true, Action<bool> onCloseCallback = null)
    {
        Debug.Log(">>> Showing message");
        GameObject popup = ShowPopup("MessagePopup");
        MessagePopup cmp = popup.GetComponent<MessagePopup>();

        Messages.Add(cmp);
        cmp.ShowMessage(title, message, allow_to_close, onCloseCallback);
    }

    /// <summary>
    /// Closes a copy of the list, so the loop stays valid even if closing a popup changes Messages;
    /// the list is then emptied.
    /// </summary>
    public void CloseMessages()
    {
        Debug.Log(">>> Closing messsages");
        List<MessagePopup> buffer = new List<MessagePopup>();
        foreach (MessagePopup popup in Messages)
        {
            buffer.Add(popup);
        }

        foreach (MessagePopup popup in buffer)
        {
            popup.ClosePopup(true);
        }
        Messages.Clear();
    }

    /// <summary>
    /// Passing false stops the showcase's random interactions and mutes its animation sounds;
    /// nothing happens if no showcase is in the scene.
    /// </summary>
    public void ToggleCharacterShowcase(bool isActive)
    {
        CurrentCharacterShowcase cmp = FindObjectOfType<CurrentCharacterShowcase>();
        if (cmp != null)
        {
            cmp.DisableRandomInteraction = !isActive;
            cmp.SpineController.SoundMuted = !isActive;
        }
    }

    /// <summary>
    /// Returns true and starts the tutorial only when it has never started and no match has been
    /// played; otherwise it returns false and does nothing.
    /// </summary>
    public bool ShowTutorialIfNeed()
    {
        if (Singleton<StatisticsManager>.Instance.TutorialStarted || Singleton<StatisticsManager>.Instance.MatchesCount > 0)
        {
            // Already Finished...
        } else
        { 
            // Launch Tutorial Here
            Singleton<GameManager>.Instance.FirstRunInitialize();
            Debug.Log("Starting Tutorial");
            Singleton<StatisticsManager>.Instance.TutorialStarted = true;
            
            Singleton<GameManager>.Instance.StartTutorial();
            
            Singleton<AnalyticsManager>.Instance.ScreenChange("main menu", "tutorial");
            return true;
        }
        return false;
    }

    /// <summary>
    /// With initConfig false, the existing BattleConfiguration is used as is, so the caller must
    /// have filled it.
    /// </summary>
    public void StartTutorial(bool initConfig=true)
    {
        if (initConfig)
        {
            BattleConfiguration config = Singleton<BattleConfiguration>.Instance;
            config.BattleType = BattleTypeEnum.Tutorial;
            config.Level = Config.Levels.GetRandomLevel();
            config.PlayerA = Player.CurrentCharacter;
            config.PlayerB = Config.GameSettings.GetBotCharacter();
            config.IsTutorial = true;
        }

        Singleton<GameManager>.Instance.ShowPopup("PregamePopup");
        Singleton<AnalyticsManager>.Instance.TutorialStartedEvent(1);

        SceneManager.LoadSceneAsync(BattleScene);

    }

    public void SetCurrentCharacter(CharacterData config)
    {
        Player.CurrentCharacter = config;
        OnCharacterChange(config);
    }

    /// <summary>
    /// Both overloads spawn "ChestPopup" and create its items before setting Place; this one takes
    /// a chest configuration directly instead of looking it up by name.
    /// </summary>
    public GameObject ShowChestPopup(ChestConfiguration chest, string chest_place = "menu")
    {
        GameObject chest_popup = ShowPopup("ChestPopup");
        ChestPopup chestScript = chest_popup.GetComponent<ChestPopup>();
        chestScript.ChestConfiguration = chest;
        chestScript.CreateChestItems();
        chestScript.Place = chest_place;
        return chest_popup;
    }

    public GameObject ShowChestPopup(string chest_name="", string chest_place="menu")
    {
        GameObject chest_popup = ShowPopup("ChestPopup");
        ChestPopup chestScript = chest_popup.GetComponent<ChestPopup>();
        chestScript.ChestConfiguration = Singleton<GameManager>.Instance.Config.ChestAndDaily.GetChest(chest_name);
        chestScript.CreateChestItems();
        chestScript.Place = chest_place;
        return chest_popup;
    }

    public GameObject ShowBoostChestPopup(GameObject BonusContainer)
    {
        GameObject popup = ShowPopup("BoostChestPopup");
        popup.GetComponent<BoostChestPopup>().BonusContainer = BonusContainer;
        return popup;
    }

    [ContextMenu("Test Daily")]
    public GameObject ShowDailyPopup()
    {
        return ShowPopup("DailyPopupNew");
    }

    /// <summary>
    /// Screen name saved at the last offer attempt, compared by
    /// ShowDiamondMembershipSubscriptionPopup.
    /// </summary>
    public static string OldCurrentScreen = "";

    public static void RefreshOldCurrentScreen()
    {
        OldCurrentScreen = CurrentScreen;
    }

    /// <summary>
    /// Declines (returns null) when the screen has not changed since the last attempt, unless the
    /// current screen name contains "MainMenuScreen". The remembered screen is updated before the
    /// subscription check, so subscribers also refresh it. If a subscription popup is already open,
    /// that one is returned instead of spawning a second.
    /// </summary>
    public GameObject ShowDiamondMembershipSubscriptionPopup(string PlaceOfAd)
    {
        if(OldCurrentScreen == CurrentScreen && CurrentScreen.IndexOf("MainMenuScreen") == -1)
        {
            return null;
        }
        RefreshOldCurrentScreen();
        if (Singleton<StatisticsManager>.Instance.IsDiamondMembershipSubscribed)
        {
            return null;
        }
        SubscriptionPopup detectedCMP = FindObjectOfType<SubscriptionPopup>();
        
        if(detectedCMP!=null)
        {
            return detectedCMP.gameObject;
        }
        GameObject popup = ShowPopup("DiamondMembershipSubscriptionPopup");
        SubscriptionPopup cmp = popup.GetComponent<SubscriptionPopup>();
        cmp.PlaceOfAd = PlaceOfAd;
        Singleton<AnalyticsManager>.Instance.ShowVIPScreenEvent(PlaceOfAd);
        return popup;
    }

    /// <summary>
    /// Instantiates the first prefab in Popups whose name matches exactly; it returns null when
    /// none does, and most callers call GetComponent on the result straight away.
    /// </summary>
    public GameObject ShowPopup(string name)
    {
        foreach (GameObject popup in Config.GameSettings.Popups)
        {
            if (popup.name == name)
            {
                return Instantiate(popup);
            }
        }       
        return null;
    }

    public GameObject ShowPopup(GameObject prefab)
    {
        return Instantiate(prefab);
    }

    /// <summary>
    /// Writes SelectedGameType into the shared BattleConfiguration and then branches on it.
    /// Tournament reuses the tournament already stored in BattleConfiguration. OnlinePVP fills the
    /// battle configuration but only opens the search popup without loading a scene. Ducks loads
    /// its level by name from the ducks asset and has no opponent. Any other type only gets its
    /// BattleType set.
    /// </summary>
    public void StartGame()
    {
        WonCharacter = false;

        BattleConfiguration config = Singleton<BattleConfiguration>.Instance;
        config.BattleType = SelectedGameType;
        switch (SelectedGameType)
        {
            case BattleTypeEnum.Battle:
                // default player character, random enemy character
                config.Level = Config.Levels.GetRandomLevel();
                config.PlayerA = Player.CurrentCharacter;
                config.PlayerB = Config.GameSettings.GetBotCharacter();
                config.IsTutorial = false;
                Singleton<AnalyticsManager>.Instance.GameStartEvent(new GameStartEventParams { Character = config.PlayerA.Name, GameType = config.BattleType });
                Singleton<GameManager>.Instance.ShowPopup("PregamePopup");
                SceneManager.LoadSceneAsync(BattleScene);
                break;
            case BattleTypeEnum.Tournament:                
                Singleton<GameManager>.Instance.StartTournament();
                break;
            case BattleTypeEnum.OnlinePVP:
                // default player character, random enemy character
                config.Level = Config.Levels.GetRandomLevel();
                config.PlayerA = Player.CurrentCharacter;
                config.PlayerB = Config.GameSettings.GetBotCharacter();
                config.IsTutorial = false;
                GameObject popup = Singleton<GameManager>.Instance.ShowPopup("MultiplayerSearchPopup");
                MultiplayerSearchPopup cmp = popup.GetComponent<MultiplayerSearchPopup>();
                cmp.ShowPopup();
                break;
            case BattleTypeEnum.Ducks:
                Singleton<BattleConfiguration>.Instance.BattleType = BattleTypeEnum.Ducks;
                Singleton<BattleConfiguration>.Instance.Ducks = Resources.Load<DucksConfiguration>("Ducks/DucksGame");
                Singleton<BattleConfiguration>.Instance.Level = Config.Levels.GetLevel(Singleton<BattleConfiguration>.Instance.Ducks.LevelName);
                Singleton<BattleConfiguration>.Instance.PlayerA = Player.CurrentCharacter;
                Singleton<BattleConfiguration>.Instance.IsTutorial = false;
                Singleton<BattleConfiguration>.Instance.PlayerB = null;
                Singleton<AnalyticsManager>.Instance.GameStartEvent(new GameStartEventParams { Character = config.PlayerA.Name, GameType = config.BattleType });
                SceneManager.LoadSceneAsync(DucksScene);
                break;
        }

    }

    /// <summary>
    /// A saved tournament restores its state with Load; a new one is reset and takes the player's
    /// current character. PlayerA then always comes from the tournament, so a resumed run keeps the
    /// character it started with. No scene is loaded here, only the tournament pregame popup.
    /// </summary>
    public void StartTournament(TournamentConfiguration tournament, bool saved=false)
    {

        BattleConfiguration config = Singleton<BattleConfiguration>.Instance;
        config.BattleType = BattleTypeEnum.Tournament;
        config.Level = Config.Levels.GetRandomLevel();
        config.Tournament = tournament;
        if (saved)
        {
            config.Tournament.Load();
            Debug.Log(config.Tournament.Name);
            Debug.Log(config.Tournament.CurrentOpponent.Character.Name);
            Debug.Log(config.Tournament.CurrentOpponentIndex);
            Debug.Log(config.Tournament.PlayerCharacter.Name);
        }
        else
        {
            config.Tournament.ResetTournament();
            config.Tournament.PlayerCharacter = Player.CurrentCharacter;
        }
        config.PlayerA = config.Tournament.PlayerCharacter;
        config.PlayerB = config.Tournament.CurrentOpponent.Character;
        config.IsTutorial = false;

        Singleton<AnalyticsManager>.Instance.GameStartEvent(new GameStartEventParams { Character = config.PlayerA.Name, GameType = config.BattleType });
        Singleton<GameManager>.Instance.ShowPopup("TournamentPregamePopup");
    }

    public void StartTournament()
    {
        StartTournament(Singleton<BattleConfiguration>.Instance.Tournament);
    }

    public void ResumeTournament()
    {
        TournamentConfiguration saved_tournament = Config.GameSettings.GetSavedTournament();
        if (saved_tournament != null)
        {
            StartTournament(saved_tournament, true);
        }        
    }

    /// <summary>
    /// Moves to the next bout with a fresh random level; unlike StartTournament, PlayerA is the
    /// player's current character.
    /// </summary>
    public void ContinueTournament()
    {
        Singleton<BattleConfiguration>.Instance.Level = Config.Levels.GetRandomLevel();
        Singleton<BattleConfiguration>.Instance.PlayerA = Player.CurrentCharacter;
        Singleton<BattleConfiguration>.Instance.PlayerB = Singleton<BattleConfiguration>.Instance.Tournament.CurrentOpponent.Character;
        Singleton<GameManager>.Instance.ShowPopup("TournamentPregamePopup");        
    }

    public void ClearSavedTournament()
    {
        TournamentConfiguration saved_tournament = Config.GameSettings.GetSavedTournament();
        if (saved_tournament != null)
        {
            saved_tournament.ClearSave();
        }        
    }

    public void StartBoxes()
    {

        WonCharacter = false;

        BattleConfiguration config = Singleton<BattleConfiguration>.Instance;
        config.BattleType = BattleTypeEnum.Boxes;
        config.Level = Config.Levels.GetRandomLevel();
        config.PlayerA = Player.CurrentCharacter;
        config.IsTutorial = false;

        SceneManager.LoadSceneAsync(BoxesScene);
    }

    public void OnDestroy()
    {
    }

    /// <summary>
    /// Clears both the persisted FirstSessionRun and the in-memory FirstRun flag.
    /// </summary>
    public void ResetStatistics()
    {
        FirstSessionRun = false;
        FirstRun = false;
    }
}
