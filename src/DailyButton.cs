using UnityEngine;

/// <summary>
/// The menu button that opens the daily reward.
/// </summary>
public class DailyButton : MonoBehaviour
{
    public void Reset()
    {
    }
}
