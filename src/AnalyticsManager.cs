/*
 * Sends the game's analytics events through Unity Analytics' CustomEvent, using the event-name
 * constants declared at the top of the class. Some names are templates filled with string.Format.
 * Parameters come either from dictionaries built inline or from the As…Dict methods of the
 * parameter objects passed in. The only state kept between calls is the current screen and the
 * time it was entered, which ScreenChange uses to measure how long a screen stayed open.
 * PushNotificationStatus also keeps a persisted flag so that its event is sent only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Central point for analytics events. Each method whose event name is declared below sends that
/// event through Analytics.CustomEvent; the methods without a name of their own send nothing.
/// </summary>
public class AnalyticsManager : Singleton<AnalyticsManager> {
    public const string FIRSTSTART_APP = "Launch first time";
    public const string START_APP = "Start app";
    public const string CLOSE_APP = "Close app";
    public const string GAME_START_EVENT = "Start game";
    public const string GAME_EXIT_EVENT = "Exit game";
    public const string GAME_END_EVENT = "End game";
    /// <summary>
    /// The {0} placeholder is filled by string.Format in GamesFinishedEvent, so
    /// GamesFinishedEvent(3) sends "Finish Battle 3" as the event name, with no parameter
    /// dictionary.
    /// </summary>
    public const string GAMES_FINISHED_COUNT_EVENT = "Finish Battle {0}";
    public const string OPEN_CHEST_EVENT = "Open Chest";
    public const string OPEN_DAILY_BONUS_EVENT = "Open Daily bonus";
    public const string AD_SHOW = "Show ads";
    public const string AD_UNAVAILABLE = "Unavailable ads";
    public const string PUSH_NOTIFICATION_STATUS = "Push";
    /// <summary>
    /// Both tutorial names are templates: TutorialStartedEvent() with the default step 1 sends
    /// "Start tutorial step 1", and TutorialFinishedEvent(p, 4) sends "End tutorial step 4".
    /// </summary>
    public const string TUTORIAL_STARTED = "Start tutorial step {0}";
    public const string TUTORIAL_FINISHED = "End tutorial step {0}";
    public const string SUBSCRIPTION_EVENT = "Subscription";
    public const string BUY_EVENT = "Buy";
    public const string PURCHASE_EVENT = "Purchase";
    public const string SHOW_VIP_SCREEN_EVENT = "Show VIP screen";
    public const string CLICK_SUBSCRIPTION_BUTTON_EVENT = "Click Subscription Button";
    public const string NOTIFICATION_OPEN_EVENT = "Open Push";
    public const string RATE_APP_EVENT = "Show rating app";

    /// <summary>
    /// Time the current screen was entered; set together with current_screen in ScreenChange and
    /// read only when current_screen is non-empty.
    /// </summary>
    private DateTime change_time;
    /// <summary>
    /// Empty means no screen has been recorded yet, so the first ScreenChange reports no duration.
    /// </summary>
    private string current_screen = string.Empty;

    /// <summary>
    /// Maps a battle type to its analytics label. Tutorial and any value without its own case, for
    /// example Battle, both map to "classic".
    /// </summary>
    public static string BattleTypeAnalytics(BattleTypeEnum game_type)
    {
        switch (game_type)
        {
            case BattleTypeEnum.Ducks:
                return "ducks";
            case BattleTypeEnum.OnlinePVP:
                return "online PVP";
            case BattleTypeEnum.Tournament:
                return "tournament";
            case BattleTypeEnum.Tutorial:
                return "classic";
            default:
                return "classic";
        }
    }

    #region Set player info
    public void SetPlayerInfo() {
        
    }
    #endregion

    #region First time started app
    public void FirstStartEvent() {
        Analytics.CustomEvent(FIRSTSTART_APP);
    }
    #endregion

    #region Start app
    public void StartAppEvent() {
        Analytics.CustomEvent(START_APP);
    }
    #endregion

    #region Close app
    public void CloseAppEvent() {
        Analytics.CustomEvent(CLOSE_APP);
    }
    #endregion

    #region Start game event
    public void GameStartEvent(GameStartEventParams start_game_params) {
        Dictionary<string, object> param = start_game_params.AsDict();
        Analytics.CustomEvent(GAME_START_EVENT, param);
    }
    #endregion 

    #region End game event
    /// <summary>
    /// AsDict is always built first; when IsExit is true, both the event name and the dictionary
    /// are replaced, giving "Exit game" with AsExitDict instead of "End game".
    /// </summary>
    public void GameEndEvent(GameEndEventParams end_game_params) {
        string event_name = GAME_END_EVENT;
        Dictionary<string, object> param = end_game_params.AsDict();
        if (end_game_params.IsExit) {
            event_name = GAME_EXIT_EVENT;
            param = end_game_params.AsExitDict();
        }
        Analytics.CustomEvent(event_name, param);
    }
    #endregion

    #region Games finished event
    public void GamesFinishedEvent(int count) {
        Analytics.CustomEvent(string.Format(GAMES_FINISHED_COUNT_EVENT, count));
    }
    #endregion

    #region Chest opened event
    public void ChestOpenedEvent(ChestOpenEventParams chest_params) {
        var param = chest_params.AsDict();
        Analytics.CustomEvent(OPEN_CHEST_EVENT, param);
    }
    #endregion

    #region Daily gift event
    public void DailyGiftEvent(DailyGiftEventParams daily_params) {
        var param = daily_params.AsDict();
        Analytics.CustomEvent(OPEN_DAILY_BONUS_EVENT, param);
    }
    #endregion

    #region Ad show event
    /// <summary>
    /// The screen argument is stored under the key "place ads"; AdUnavailableEvent builds the same
    /// two keys and differs only in event name.
    /// </summary>
    public void AdShowEvent( string type, string screen) {
        Dictionary<string, object> param = new Dictionary<string, object> {
            { "place ads", screen },
            { "type", type }
        };
        Analytics.CustomEvent(AD_SHOW, param);
    }

    public void AdUnavailableEvent(string type, string screen) {
        Dictionary<string, object> param = new Dictionary<string, object> {
            { "place ads", screen },
            { "type", type }
        };
        Analytics.CustomEvent(AD_UNAVAILABLE, param);
    }

    #endregion

    #region %Notifications%

    /// <summary>
    /// Sends at most once per stored preference: the "notification_status_sent" flag is written
    /// before the event is sent, so every later call returns early whatever status it carries.
    /// </summary>
    public void PushNotificationStatus( bool status) {
        if (CustomPlayerPrefs.GetBool("notification_status_sent", false)) {
            return;
        }
        CustomPlayerPrefs.SetBool("notification_status_sent", true, true);
        Dictionary<string, object> param = new Dictionary<string, object> {
            { "status", status }
        };
        Analytics.CustomEvent(PUSH_NOTIFICATION_STATUS, param);
    }
    
    public void NotificationOpen(string type) {
        Dictionary<string, object> param = new Dictionary<string, object> {
            { "type", type }
        };
        Analytics.CustomEvent(NOTIFICATION_OPEN_EVENT, param);
    }

    public void RateApp() {
        Analytics.CustomEvent(RATE_APP_EVENT);
    }

    #endregion

    #region Tutorial started event
    public void TutorialStartedEvent(int step = 1) {
        Analytics.CustomEvent(string.Format(TUTORIAL_STARTED, step));
    }
    #endregion

    #region Tutorial finished event
    /// <summary>
    /// The event name depends only on step, and the event is sent without a parameter dictionary,
    /// so nothing from end_game_params reaches analytics.
    /// </summary>
    public void TutorialFinishedEvent(GameEndEventParams end_game_params, int step = 1) {
        string event_name = string.Format(TUTORIAL_FINISHED, step );
        Analytics.CustomEvent(event_name);
    }
    #endregion

    #region Buy event
    /// <summary>
    /// A BuyType of Money becomes a "Purchase" event with AsPurchaseDict; every other buy type
    /// stays "Buy" with AsBuyDict.
    /// </summary>
    public void BuyEvent( BuyEventParams buy_params) {
        string eventName = BUY_EVENT;
        Dictionary<string, object> param = buy_params.AsBuyDict();
        if (buy_params.BuyType == BuyType.Money) {
            eventName = PURCHASE_EVENT;
            param = buy_params.AsPurchaseDict();
        }
        Analytics.CustomEvent(eventName, param);
    }
    #endregion

    #region Subscription buy event
    /// <summary>
    /// Always reports with AsPurchaseDict, regardless of the buy type.
    /// </summary>
    public void SubscriptionEvent (BuyEventParams buy_params) {
        string eventName = SUBSCRIPTION_EVENT;
        Dictionary<string, object> param = buy_params.AsPurchaseDict();
        Analytics.CustomEvent(eventName, param);
    }
    #endregion

    #region Vip screen show
    public void ShowVIPScreenEvent(string place) {
        string eventName = SHOW_VIP_SCREEN_EVENT;
        Dictionary<string, object> param = new Dictionary<string, object> {
            { "place", place}
        };
        Analytics.CustomEvent(eventName, param);
    }
    #endregion

    #region Click subscription event
    public void ClickSubscriptionButtonEvent( BuyEventParams buyParams) {
        string eventName = CLICK_SUBSCRIPTION_BUTTON_EVENT;
        Dictionary<string, object> param;
        param = buyParams.AsClickDict();
        Analytics.CustomEvent(eventName, param);
    }
    #endregion

    #region Screen changes
    /// <summary>
    /// Repeating the current screen does nothing. Trace: the first call with to = "Menu" sends the
    /// change, skips the duration and stores "Menu" with the time. A call with to = "Shop" 12 s
    /// later reports "Menu" with 12.0 seconds and then stores "Shop". The from argument is not
    /// read.
    /// </summary>
    public void ScreenChange(string from, string to) {
         if (to == current_screen) {
             return;
         }
         ScreenChangeEvent(to);
         if (current_screen != string.Empty) {
             double duration = (DateTime.Now - change_time).TotalSeconds;
             ScreenDurationEvent(current_screen, duration);
         }
         current_screen = to;
         change_time = DateTime.Now;
    }
    #endregion

    #region Start buy event
    public void StartBuyEvent(BuyEventParams buy_params) {
    }
    #endregion

    #region Failed buy event
    public void FailedBuyEvent(BuyEventParams buy_params) {
    }
    #endregion

    #region Screen changed
    /// <summary>
    /// ScreenChange calls this before ScreenDurationEvent and before the stored screen is replaced.
    /// </summary>
    public void ScreenChangeEvent(string screen) {
    }
    #endregion

    #region Screen duration
    public void ScreenDurationEvent(string screen, double duration) {
    }
    #endregion

    #region Characters Changed
    public void CharactersChangedEvent(int count) {
    }
    #endregion

    #region Button Pressed
    public void ButtonPressed(string name) {
    }
    #endregion

    #region Gold added
    public void GoldAddedEvent(int count) {
    }
    #endregion

    #region Battles Won
    public void BattlesWonEvent(int count) {
    }
    #endregion

    #region Throw event
    public void ThrowEvent(ThrowEventParams throw_params) {
    }
    #endregion

    #region Second chance event
    public void SecondChanceEvent(SecondChanceEventParams second_chance_params) {
    }
    #endregion

    #region Tutorial Skipped
    public void TutorialSkippedEvent() {
    }
    #endregion

    #region Rewards Received
    public void RewardsReceivedEvent(int count) {
    }
    #endregion
}
