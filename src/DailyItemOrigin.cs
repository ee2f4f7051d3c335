using UnityEngine;

/// <summary>
/// The look of a daily calendar cell: today, another day, a past day, or unlocked early.
/// </summary>
public class DailyItemOrigin : MonoBehaviour
{
    public void Activate()
    {
    }

    public void Deactivate()
    {
    }

    public void Done()
    {
    }

    public void Unlock()
    {
    }
}
