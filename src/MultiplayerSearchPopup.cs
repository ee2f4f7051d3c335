using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The opponent search before an online battle.
/// </summary>
public class MultiplayerSearchPopup : MonoBehaviour
{
    public Text StatusText;
    public float MinSearchTime = 2f;
    public float MaxSearchTime = 4f;
    public float FoundTime = 1f;

    public void ShowPopup()
    {
        StatusText.text = "Searching for opponent...".Localized();
        StartCoroutine(Search());
    }

    IEnumerator Search()
    {
        // The search only waits: the opponent is the bot StartGame has already put in PlayerB.
        yield return new WaitForSeconds(Random.Range(MinSearchTime, MaxSearchTime));
        CharacterData opponent = Singleton<BattleConfiguration>.Instance.PlayerB;
        StatusText.text = string.Format("Opponent found: {0}".Localized(), opponent.Title == string.Empty ? opponent.Name : opponent.Title.Localized());
        yield return new WaitForSeconds(FoundTime);

        // What StartGame does for a battle, and BattleManager.InitGame leaves PreGame to the popup.
        Singleton<GameManager>.Instance.ShowPopup("PregamePopup");
        SceneManager.LoadSceneAsync(Singleton<GameManager>.Instance.BattleScene);
        Destroy(gameObject);
    }
}
