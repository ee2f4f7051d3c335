using UnityEngine;
using UnityEngine.UI;

public static class UI
{
    /// <summary>
    /// Turns the input of every Button under target on or off, hidden ones included; the object
    /// itself stays active and keeps running, so ad callbacks still reach it.
    /// </summary>
    public static void ToggleUI(GameObject target, bool enabled)
    {
        foreach (Button button in target.GetComponentsInChildren<Button>(true))
        {
            button.interactable = enabled;
        }
    }
}
