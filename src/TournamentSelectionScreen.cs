/*
 * Tournament menu that rebuilds one TournamentButton per configured tournament each time it is
 * enabled. Show opens the menu. If a saved tournament exists, Show loads it and shows the continue
 * popup with the saved character and rank.
 */
using UnityEngine;
using EasyMobile;
using DG.Tweening;
using UnityEngine.UI.Extensions;

public class TournamentSelectionScreen : SimpleMenu<TournamentSelectionScreen>
{
    public GameObject TournamentButtonsContainer;
    public GameObject TournamentButtonPrefab;

    public static void Show()
    {
        Open();
        var savedTournament = Singleton<GameManager>.Instance.Config.GameSettings.GetSavedTournament();

        if (savedTournament != null)
        {
            savedTournament.Load();
            var popup = Singleton<GameManager>.Instance.ShowPopup("ContinueTournamentPopup").GetComponent<ContinueTournamentPopup>();
            // The saved opponent index is zero-based, so adding one gives the rank shown; index 2
            // shows rank 3.
            popup.Init(savedTournament.PlayerCharacter, savedTournament.CurrentOpponentIndex + 1);
        }
    }

    void OnEnable()
    {
        // Cleanup
        foreach (Transform child in TournamentButtonsContainer.transform)
        {
            Destroy(child.gameObject);
        }

        foreach(var tournament in Singleton<GameManager>.Instance.Config.GameSettings.Tournaments)
        {
            // SetParent with false keeps the prefab's local layout values instead of its world
            // position.
            var go = Instantiate(TournamentButtonPrefab);
            var btn = go.GetComponent<TournamentButton>();
            btn.Init(this, tournament);
            go.transform.SetParent(TournamentButtonsContainer.transform, false);
        }
    }
}
