using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle's overlay: turn banners, the finishing-move blur and the second-chance and retry
/// prompts.
/// </summary>
public class BattleUI : MonoBehaviour
{
    public Text Banner;
    public GameObject BlurOverlay;
    public BattleEndScreen EndScreen;

    public void Init()
    {
        Banner.gameObject.SetActive(false);
        BlurOverlay.SetActive(false);
    }

    /// <summary>
    /// Shows the banner text after delay for duration; a newer banner replaces one still showing.
    /// </summary>
    public void ShowPlayer(string text, float delay, float duration)
    {
        StopAllCoroutines();
        StartCoroutine(ShowBanner(text, delay, duration));
    }

    IEnumerator ShowBanner(string text, float delay, float duration)
    {
        yield return new WaitForSeconds(delay);
        Banner.text = text;
        Banner.gameObject.SetActive(true);
        yield return new WaitForSeconds(duration);
        Banner.gameObject.SetActive(false);
    }

    public void Blur()
    {
        BlurOverlay.SetActive(true);
    }

    public void ShowSecondChance()
    {
        EndScreen.ShowSecondChance();
    }

    /// <summary>
    /// After a finishing throw that missed: says so and gives the player the throw again.
    /// </summary>
    public void ShowTryFatalityAgain()
    {
        ShowPlayer("Try again!".Localized(), 0f, 1.5f);
        BattleManager battle = BattleManager.Instance;
        battle.AimController.SetAttacker(battle.PlayerA);
    }
}
