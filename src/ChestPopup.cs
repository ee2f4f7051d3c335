using System;
using UnityEngine;

/// <summary>
/// Opens a chest with a roulette of its items.
/// </summary>
public class ChestPopup : MonoBehaviour
{
    public ChestConfiguration ChestConfiguration;
    /// <summary>
    /// Where the chest was opened, for analytics: "menu", "end_game", "tournament_end"...
    /// </summary>
    public string Place;

    public event Action OnFinished;

    public void CreateChestItems()
    {
    }
}
