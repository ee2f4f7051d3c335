using UnityEngine;

/// <summary>
/// The look of a daily calendar cell: today, another day, a past day, or unlocked early.
/// </summary>
public class DailyItemOrigin : MonoBehaviour
{
    public GameObject TodayFrame;
    public GameObject DoneMark;
    public GameObject UnlockMark;

    public void Activate()
    {
        TodayFrame.SetActive(true);
        DoneMark.SetActive(false);
    }

    /// <summary>
    /// Clears every mark; the popup calls Done after it for the past days.
    /// </summary>
    public void Deactivate()
    {
        TodayFrame.SetActive(false);
        DoneMark.SetActive(false);
        UnlockMark.SetActive(false);
    }

    public void Done()
    {
        DoneMark.SetActive(true);
    }

    public void Unlock()
    {
        UnlockMark.SetActive(true);
    }
}
