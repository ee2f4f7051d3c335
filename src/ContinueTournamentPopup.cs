/*
 * Offers to resume a saved tournament, showing the chosen character's icon and the saved rank.
 * Resuming hands off to the game manager, while closing clears the save, and either way the popup
 * is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class ContinueTournamentPopup : MonoBehaviour
{
    public Text Rank;

    public Image SelecterCharacter;
    private CharacterData _selectedCharacter;
    private bool _allow_to_close = true;
    /// <summary>
    /// The rank is shown as given; TournamentSelectionScreen passes a one-based position.
    /// </summary>
    public void Init(CharacterData character, int saved_rank)
    {
        SelecterCharacter.sprite = character.Icon;
        Rank.text = saved_rank.ToString();
    }

    public void ResumeTournament()
    {
        Singleton<GameManager>.Instance.ResumeTournament();
        Destroy(gameObject);
    }

    public void ClosePopup(bool force = false)
    {
        Singleton<GameManager>.Instance.ClearSavedTournament();
        Destroy(gameObject);
    }
}
