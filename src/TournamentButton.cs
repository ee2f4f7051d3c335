/*
 * Button for one tournament. Init unlocks it when the player's tournament level reaches the
 * tournament's level, showing the reward and a play icon; otherwise it shows the locked message
 * and a lock icon. Clicking stores the tournament in the battle configuration and opens character
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class TournamentButton : MonoBehaviour
{
    public Text Title;
    public Text SubText;
    public Button Button;
    public GameObject PlayIcon;
    public GameObject LockIcon;

    private TournamentConfiguration _config;
    private TournamentSelectionScreen _screen;

    public void Init(TournamentSelectionScreen screen, TournamentConfiguration config)
    {
        _screen = screen;
        _config = config;

        // Equal levels unlock, so a player at level 3 can enter a level-3 tournament.
        var isUnlocked = Singleton<StatisticsManager>.Instance.TournamentLevel >= _config.TournamentLevel;

        Title.text = _config.Title;
        Button.interactable = isUnlocked;

        if(isUnlocked)
        {
            SubText.text = _config.Reward;
            PlayIcon.SetActive(true);
            LockIcon.SetActive(false);
        }
        else
        {
            SubText.text = _config.LockedMessage;
            PlayIcon.SetActive(false);
            LockIcon.SetActive(true);
        }
    }

    public void OnClick()
    {
        Singleton<BattleConfiguration>.Instance.Tournament = _config;
        CharacterSelectionScreen.Show();
    }
}
