using UnityEngine;

/// <summary>
/// Offers a shop deal.
/// </summary>
public class DealPopup : MonoBehaviour
{
    public void ShowPopup(Deal deal)
    {
    }
}
