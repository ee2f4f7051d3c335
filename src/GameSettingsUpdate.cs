/*
 * Carries the settings part of a config update and copies each field onto the live GameSettings,
 * overwriting what was there.
 */
using UnityEngine;

[System.Serializable]
public class GameSettingsUpdate
{
    public int DisabledAdsBattles;

    public bool ShowBanner;

    public bool InterstitialAdShowAfterSettings;
    public bool InterstitialAdShowAfterGame;
    public bool InterstitialAdShowOnlyAfterWin;
    public int InterstitialAdShowEachN;
    
    public int ShowRateRequestAfterNWins;

    public int OpenDucksWins;
    public int OpenMultiplayerWins;

    public bool IsEnabledReturnVIP;
    public bool IsEnabledAppStartVIP;
    public bool IsFailInterstitialVIP;
    public bool IsEnabledFirstSessionVIP;

    /// <summary>
    /// Every field is copied unconditionally. JsonUtility leaves fields missing from the downloaded
    /// JSON at their defaults, so a setting left out is written as 0 or false.
    /// </summary>
    public void ApplyUpdate()
    {
        var gs = GameManager.Instance.Config.GameSettings;

        gs.DisabledAdsBattles = DisabledAdsBattles;

        gs.ShowBanner = ShowBanner;

        gs.InterstitialAdShowAfterSettings = InterstitialAdShowAfterSettings;
        gs.InterstitialAdShowAfterGame = InterstitialAdShowAfterGame;
        gs.InterstitialAdShowOnlyAfterWin = InterstitialAdShowOnlyAfterWin;
        gs.InterstitialAdShowEachN = InterstitialAdShowEachN;

        gs.ShowRateRequestAfterNWins = ShowRateRequestAfterNWins;

        gs.OpenDucksWins = OpenDucksWins;
        gs.OpenMultiplayerWins = OpenMultiplayerWins;

        gs.IsEnabledReturnVIP = IsEnabledReturnVIP;
        gs.IsEnabledAppStartVIP = IsEnabledAppStartVIP;
        gs.IsFailInterstitialVIP = IsFailInterstitialVIP;
        gs.IsEnabledFirstSessionVIP = IsEnabledFirstSessionVIP;

        Debug.Log(">> Game Settings Updated");
    }
}
