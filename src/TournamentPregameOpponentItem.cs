/*
 * One opponent slot in the pre-tournament roulette. Init shows the slot's number and icon, grayed
 * and faded to OpacityInactive when inactive. Show later restores full color and opacity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class TournamentPregameOpponentItem : MonoBehaviour
{
    public float OpacityInactive = 0.6f;
    public UIGrayscaleEffect BorderEffect;
    public UIGrayscaleEffect AvatarEffect;
    public Text NumberText;
    public Image CharacterIcon;
    private CanvasGroup _canvasGroup;
    public void Init(CharacterData character, bool active, int number)
    {
        BorderEffect.SetGrayscale(active ? 0f : 1f);
        AvatarEffect.SetGrayscale(active ? 0f : 1f);
        NumberText.text = number.ToString();
        CharacterIcon.sprite = character.Icon;
        // Expects a CanvasGroup on the same object, looked up on each call.
        GetComponent<CanvasGroup>().alpha = active ? 1f : OpacityInactive;
    }

    public void Show()
    {
        GetComponent<CanvasGroup>().alpha = 1f;
        BorderEffect.SetGrayscale(0f);
        AvatarEffect.SetGrayscale(0f);
    }
}
