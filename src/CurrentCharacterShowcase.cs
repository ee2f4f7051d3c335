using UnityEngine;

/// <summary>
/// Shows the player's current character in the menu.
/// </summary>
public class CurrentCharacterShowcase : MonoBehaviour
{
    /// <summary>
    /// The shown character's controller; null until a character is shown.
    /// </summary>
    public SpineController SpineController;
    public bool DisableRandomInteraction;
    /// <summary>
    /// The animation the next shown character starts with, such as "win" or "lose".
    /// </summary>
    public string StartWithAnimation;

    public void UpdateCharacter(bool animate)
    {
    }

    public void ResetTimer()
    {
    }
}
