using UnityEngine;

/// <summary>
/// The menu button that opens the daily reward.
/// </summary>
public class DailyButton : MonoBehaviour
{
    bool _dailyOpened = false;

    void OnEnable()
    {
        Reset();
    }

    /// <summary>
    /// Called when the daily popup closes, so the button opens it again.
    /// </summary>
    public void Reset()
    {
        _dailyOpened = false;
    }

    public void OpenDaily()
    {
        // Repeated taps are ignored until Reset clears the flag.
        if (_dailyOpened)
            return;
        _dailyOpened = true;

        // The popup's close gives the showcase its random interaction back.
        GameObject.Find("CurrentCharacter").GetComponent<CurrentCharacterShowcase>().DisableRandomInteraction = true;
        Singleton<GameManager>.Instance.ShowDailyPopup();
    }
}
