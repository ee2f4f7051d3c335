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

    float _timer;

    /// <summary>
    /// Shows the current character anew; animated, it starts with StartWithAnimation once, or else
    /// with its greeting.
    /// </summary>
    public void UpdateCharacter(bool animate)
    {
        transform.Clear();
        GameObject character = Instantiate(Singleton<Player>.Instance.CurrentCharacter.CharacterPrefab, transform.position, Quaternion.identity, transform);
        SpineController = character.GetComponent<SpineController>();
        if (animate)
        {
            if (!string.IsNullOrEmpty(StartWithAnimation))
            {
                SpineController.SetAnimationAndIdle(StartWithAnimation);
                StartWithAnimation = null;
            }
            else
            {
                SpineController.Greetings();
            }
        }
        ResetTimer();
    }

    /// <summary>
    /// The next random interaction waits a new interval of ShowcaseGreetingInterval.
    /// </summary>
    public void ResetTimer()
    {
        Vector2 interval = Singleton<GameManager>.Instance.Config.GameSettings.ShowcaseGreetingInterval;
        _timer = Random.Range(interval.x, interval.y);
    }

    void Update()
    {
        if (SpineController == null || DisableRandomInteraction)
        {
            return;
        }
        _timer -= Time.deltaTime;
        if (_timer <= 0f)
        {
            SpineController.RandomInteraction(true);
            ResetTimer();
        }
    }
}
