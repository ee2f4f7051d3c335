using UnityEngine;

/// <summary>
/// The opponent search before an online battle.
/// </summary>
public class MultiplayerSearchPopup : MonoBehaviour
{
    public void ShowPopup()
    {
    }
}
