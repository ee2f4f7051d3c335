/*
 * Shows the two fighters before a battle and survives the scene load. Once Timeout seconds have
 * passed and the new scene has loaded, it triggers its closing animation, and the end of that
 * animation calls Close to start the battle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PregamePopup : MonoBehaviour
{
    UnityEngine.Animator _animator;
    public float Timeout = 1.2f;

    public Text PlayerName;
    public Image PlayerIcon;

    public Text OpponentName;
    public Image OpponentIcon;

    float _timer;
    bool _sceneLoaded;

    // Use this for initialization
    void Start()
    {
        _animator = GetComponent<UnityEngine.Animator>();
        DontDestroyOnLoad(gameObject);

        // Without a configured level, a debug configuration is created so the names and icons
        // below have data.
        if (BattleConfiguration.Instance.Level == null)
        {
            BattleConfiguration.CreateDebugConfiguration();
        }

        _timer = Timeout;

        // A non-empty Title is shown localized; an empty one falls back to the raw Name.
        PlayerName.text = BattleConfiguration.Instance.PlayerA.Title != string.Empty ? BattleConfiguration.Instance.PlayerA.Title.Localized() : BattleConfiguration.Instance.PlayerA.Name;
        PlayerIcon.sprite = BattleConfiguration.Instance.PlayerA.Icon;

        OpponentName.text = BattleConfiguration.Instance.PlayerB.Title != string.Empty ? BattleConfiguration.Instance.PlayerB.Title.Localized() : BattleConfiguration.Instance.PlayerB.Name;
        OpponentIcon.sprite = BattleConfiguration.Instance.PlayerB.Icon;

        // SceneLoaded unsubscribes after the first load, so only one load is counted.
        SceneManager.sceneLoaded += SceneLoaded;
    }

    void SceneLoaded(Scene scene, LoadSceneMode loadmode)
    {
        _sceneLoaded = true;

        SceneManager.sceneLoaded -= SceneLoaded;
    }

    void Update()
    {
        // Both conditions must hold: a scene that loads early still waits out the timer, and an
        // expired timer waits for the scene.
        if (_timer > 0f)
        {
            _timer -= Time.deltaTime;
        }
        else if (_sceneLoaded)
        {
            StartClosing();
        }
    }

    void StartClosing()
    {
        // The animation's "End" trigger plays the close; its event calls Close at the end to start
        // the battle.
        _animator.SetTrigger("End");
    }


    public void Close()
    {
        BattleManager.Instance.PreGame();
        Destroy(gameObject);
    }
}
