/*
 * Tournament asset whose progress is an opponent index and a chosen character held in memory.
 * Advance moves through Opponents until Ended. Save and Load persist both values in
 * CustomPlayerPrefs under one shared set of keys, so only one tournament is saved at a time.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu()]
public class TournamentConfiguration : ScriptableObject
{
    public bool Ended
    {
        get { return _opponentIndex >= Opponents.Count; }
    }

    public int CurrentOpponentIndex
    {
        get { return _opponentIndex; }
    }

    public CharacterData PlayerCharacter
    {
        get { return _playerCharacter; }
        set { _playerCharacter = value; }
    }

    public TournamentOpponent CurrentOpponent
    {
        // Throws once Ended, since the index then equals Opponents.Count.
        get { return Opponents[_opponentIndex]; }
    }

    public void ResetTournament()
    {
        _opponentIndex = 0;
    }

    public void ClearSave()
    {
        Debug.Log("Clearing Tournament");
        CustomPlayerPrefs.DeleteKey("SavedTournament");
        CustomPlayerPrefs.DeleteKey("SavedTournamentOpponent");
        CustomPlayerPrefs.DeleteKey("SavedTournamentCharacter");
    }

    public void Load()
    {
        Debug.Log("Loading Tournament");

        var savedTournament = CustomPlayerPrefs.GetString("SavedTournament", string.Empty);

        // Progress is restored only when the saved tournament is this one; otherwise the current
        // values stay.
        if (savedTournament == Name)
        {
            _opponentIndex = CustomPlayerPrefs.GetInt("SavedTournamentOpponent", 0);
            // Resolves the saved name through GetCharacter, which yields null if no character
            // matches.
            _playerCharacter = GameManager.Instance.Config.GameSettings.GetCharacter(CustomPlayerPrefs.GetString("SavedTournamentCharacter", string.Empty));
        }
    }

    public void Save()
    {
        Debug.Log("Saving Tournament");
        CustomPlayerPrefs.SetString("SavedTournament", Name);
        CustomPlayerPrefs.SetInt("SavedTournamentOpponent", _opponentIndex);
        // PlayerCharacter must be set before saving.
        CustomPlayerPrefs.SetString("SavedTournamentCharacter", _playerCharacter.Name);
    }

    public void Advance()
    {
        Debug.Log("Advancing Tournament");
        _opponentIndex++;
    }

    public bool Enabled;

    public string Name;

    public string Title;

    public string Reward;

    public string LockedMessage;

    public int TournamentLevel;

    public List<TournamentOpponent> Opponents;

    public ItemType RewardType;
    public ChestConfiguration Chest;

    public string RewardCharacter;

    public int RewardGold;

    /// <summary>
    /// Private and unserialized, so it lives only in memory until Save writes it.
    /// </summary>
    private int _opponentIndex;
    private CharacterData _playerCharacter;
}
