/*
 * Steps through every configured character, enabled or not, with wrap-around. Each step sets the
 * player's current character and redraws the showcase without going through GameManager. The index
 * starts at 0 whatever the current character is.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using EasyMobile;

public class CharactersAdsScreen : MonoBehaviour {

    public CurrentCharacterShowcase showcase;

    public int currentCharacterIndex = 0;

    public void OnClickPrev()
    {
        // Stepping back from index 0 wraps to the last character; for example, with 4 characters,
        // 0 becomes 3.
        currentCharacterIndex--;
        if (currentCharacterIndex < 0)
        {
            currentCharacterIndex = GameManager.Instance.Config.GameSettings.Characters.Count - 1;
        }

        Player.Instance.CurrentCharacter = GameManager.Instance.Config.GameSettings.Characters[currentCharacterIndex];
        showcase.GetComponent<CurrentCharacterShowcase>().UpdateCharacter(false);
    }

    public void OnClickNext()
    {
        // Stepping past the last character wraps to index 0.
        currentCharacterIndex++;
        if (currentCharacterIndex >= GameManager.Instance.Config.GameSettings.Characters.Count)
        {
            currentCharacterIndex = 0;
        }

        Player.Instance.CurrentCharacter = GameManager.Instance.Config.GameSettings.Characters[currentCharacterIndex];
        showcase.GetComponent<CurrentCharacterShowcase>().UpdateCharacter(false);
    }

}
