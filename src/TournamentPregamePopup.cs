/*
 * Pre-match popup for a tournament round that survives the scene load it starts. Start fills a
 * vertical strip of opponent slots and places it on the previous opponent. StartOpponentRoulette
 * then makes Update ease the strip toward the current opponent; within 5 units it highlights that
 * slot, fires the ShowOpponent trigger and starts loading BattleScene. Once Timeout has run out
 * and the scene has loaded, the End trigger fires. Close then runs the battle's pregame and
 * destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class TournamentPregamePopup : MonoBehaviour
{
    Animator _animator;
    public Text PlayerName;
    public Image PlayerIcon;
    public Text OpponentName;
    public GameObject OpponentsContainer;
    public GameObject OpponentItemPrefab;
    public float Timeout = 1.2f;
    float _timer;
    bool _sceneLoaded = false;
    float _opponentsContainerHeight;
    float _opponentsItemHeight;
    int _opponentsCount;
    RectTransform _opponentsRT;
    List<TournamentPregameOpponentItem> _opponents;
    float _targetY;
    bool _animated = false;
    bool _showingOpponent = false;
    int _current_index;

    void Start()
    {
        _animator = GetComponent<Animator>();
        // Kept across scene loads so it can keep animating and close after BattleScene has loaded.
        DontDestroyOnLoad(gameObject);

        var battleConfig = Singleton<BattleConfiguration>.Instance;
        // Without a level set, a debug tournament configuration supplies the player, the opponent
        // and the index read in this method.
        if (battleConfig.Level == null)
        {
            battleConfig = BattleConfiguration.CreateDebugTournamentConfiguration();
        }

        _timer = Timeout;

        PlayerName.text = battleConfig.PlayerA.Title != string.Empty ? battleConfig.PlayerA.Title.Localized() : battleConfig.PlayerA.Name;
        PlayerIcon.sprite = battleConfig.PlayerA.Icon;

        _current_index = battleConfig.Tournament.CurrentOpponentIndex;

        PopulateOpponents();
        SetupRoulette();

        // The strip starts one slot before the current opponent. For the first round it wraps to
        // the last slot, so there is always some distance to scroll.
        if (_current_index == 0)
        {
            _opponentsRT.anchoredPosition = new Vector2(_opponentsRT.anchoredPosition.x, GetTargetY(_opponentsCount - 1));
        }
        else
        {
            _opponentsRT.anchoredPosition = new Vector2(_opponentsRT.anchoredPosition.x, GetTargetY(_current_index - 1));
        }

        _targetY = GetTargetY(_current_index);

        OpponentName.text = battleConfig.PlayerB.Title != string.Empty ? battleConfig.PlayerB.Title.Localized() : battleConfig.PlayerB.Name;

        SceneManager.sceneLoaded += SceneLoaded;

        _showingOpponent = false;
    }

    void PopulateOpponents()
    {
        var battleConfig = Singleton<BattleConfiguration>.Instance;

        // Cleanup
        foreach (Transform child in OpponentsContainer.transform)
        {
            Destroy(child.gameObject);
        }

        _opponents = new List<TournamentPregameOpponentItem>();

        for (var i = 0; i < battleConfig.Tournament.Opponents.Count; i++)
        {
            var opponent = battleConfig.Tournament.Opponents[i];
            var opponentItemGO = Instantiate(OpponentItemPrefab);
            var opponentItem = opponentItemGO.GetComponent<TournamentPregameOpponentItem>();
            _opponents.Add(opponentItem);
            // Slots before the current index are drawn active and later ones grayed; the shown
            // numbers are one-based.
            opponentItem.Init(opponent.Character, i < _current_index, i+1);
            opponentItemGO.transform.SetParent(OpponentsContainer.transform, false);
        }
    }

    void SetupRoulette()
    {
        var battleConfig = Singleton<BattleConfiguration>.Instance;

        _opponentsRT = OpponentsContainer.GetComponent<RectTransform>();
        _opponentsCount = battleConfig.Tournament.Opponents.Count;

        // Forces the layout now, so sizeDelta includes the newly added slots in this same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(_opponentsRT);

        _opponentsContainerHeight = _opponentsRT.sizeDelta.y;
        // Example: a container 775 high with 4 opponents gives an item height of 200.
        _opponentsItemHeight = (_opponentsContainerHeight + 25) / _opponentsCount;
    }

    float GetTargetY(int index)
    {
        // With height 775, 4 opponents and item height 200, index 0 gives 324.5 and index 3 gives
        // -275.5, so each later opponent is reached by lowering the strip 200 units.
        return -_opponentsContainerHeight / 2f + 112f + (_opponentsCount - index - 1) * _opponentsItemHeight;
    }

    public void StartOpponentRoulette()
    {
        _animated = true;
        _showingOpponent = false;
    }

    /// <summary>
    /// Unsubscribes itself, so only the first scene load after Start sets the flag.
    /// </summary>
    void SceneLoaded(Scene scene, LoadSceneMode loadmode)
    {
        _sceneLoaded = true;
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    void ShowOpponent()
    {
        _showingOpponent = true;
        _animator.SetTrigger("ShowOpponent");
        _opponents[_current_index].Show();
        
        SceneManager.LoadSceneAsync("BattleScene");
    }

    void Update()
    {
        // The Timeout countdown runs only after the opponent is shown. Closing waits for it to end
        // and for the loaded scene.
        if(_showingOpponent && _timer > 0)
        {
            _timer -= Time.deltaTime;
        }
        else if(_sceneLoaded)
        {
            StartClosing();
        }

        if(_animated)
        {
            // Each frame covers 3 times deltaTime of the remaining gap, an ease-out that never
            // quite reaches the target; hence the 5-unit threshold below.
            _opponentsRT.anchoredPosition = Vector3.Lerp(_opponentsRT.anchoredPosition, new Vector2(_opponentsRT.anchoredPosition.x, _targetY), 3f * Time.deltaTime);
            
            // The _showingOpponent check makes ShowOpponent, and the scene load it starts, run
            // once per roulette.
            if(!_showingOpponent)
            {
                if(Mathf.Abs(_opponentsRT.anchoredPosition.y - _targetY) < 5)
                {
                    ShowOpponent();
                }
            }
        }
    }

    void StartClosing()
    {
        _animator.SetTrigger("End");
    }

    public void Close()
    {
        BattleManager.Instance.PreGame();
        Destroy(gameObject);
    }
}
