/*
 * Runs one battle between two Characters, PlayerA and PlayerB. Start calls InitGame, which waits
 * until the GameManager singleton exists, then builds the level and both players from
 * BattleConfiguration. PreGame plays the opponent's greeting and then starts the turns. A throw
 * passes through ProjectileFired/AddProjectile, RegisterHit filling ThrowInfo, and
 * RemoveProjectile plus the wait flags polled in FixedUpdate, before FinishThrow records stats and
 * UpdateMove hands over the turn. When a health reaches zero, CheckForEndGame branches into
 * fatality, second chance or end, which leads to EndGame and ReturnToMenu. Many steps are chained
 * with Invoke by method-name string, so renaming those methods breaks the chain silently.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Totals for one throw, reset by Init when the initial projectile is fired, added to by
/// RegisterHit and read by FinishThrow.
/// </summary>
public class ThrowInfo {
    public Character         Attacker;
    public WeaponData        Weapon;

    public int Damage;
    public int Headshots;
    public int Hits;
    /// <summary>
    /// Miss starts as true; RegisterHit clears it when the throw hits.
    /// </summary>
    public bool Miss = true;

    public void Init( Character attacker, WeaponData weapon ) {
        Attacker = attacker;
        Weapon   = weapon;
        Miss = true;
        Damage = 0;
        Headshots = 0;
        Hits = 0;
    }
}


public class BattleManager : MonoBehaviour {
    /// <summary>
    /// Each event starts with an empty handler, so Invoke works even when no one has subscribed.
    /// </summary>
    public  static event System.Action OnBattleStarted  = () => {};
    public  static event Action<bool> OnMoveUpdated     = (bool isBot) => { };
    public  static event Action OnFired                 = () => { };

    /// <summary>
    /// Becomes true on the first Instance lookup, even if that lookup found no BattleManager.
    /// </summary>
    public static bool Instantiated = false;

    private static BattleManager _instance;
    /// <summary>
    /// Looked up lazily with FindObjectOfType; while nothing is found, every access searches again.
    /// </summary>
    public static  BattleManager Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<BattleManager>();
                Instantiated = true;
            }
            return _instance;
        }
    }

    [Header("Controllers")]
    public CameraController CamControl;
    public AimController    AimController;
    public BattleUI         BattleUI;

    [Header("---")]
    public GameObject       LevelContainer;
    public GameObject       CharacterPrefab;

    [Header("Runtime")]
    public Character        CurrentPlayer;
    public Character        PlayerA;
    public Character        PlayerB;
    public Level            Level;
    public bool             WasTryFinishFatality;

    public bool    GameStarted;
    public bool    GameEnded;
    public bool    MoveTimerEnabled;
    public bool    InFatality;
    public bool    ShowDistanceToEnemy = true;
    public ThrowInfo ThrowInfo;

    public bool    Paused;
    public bool    LimitMoveTime;
    public float   CurrentMoveTimer;
    public float   MoveTime = 20f;

    /// <summary>
    /// Returns PlayerA when CurrentPlayer is PlayerB or null, and PlayerB otherwise.
    /// </summary>
    public Character OtherPlayer {
        get { return CurrentPlayer == PlayerA ? PlayerB : PlayerA; }
    }

    // Rumtime
    private bool            _second_chance_given;
    private bool            _target_hit;
    /// <summary>
    /// Projectiles still in flight; only the count matters, since RemoveProjectile dequeues
    /// whichever entry is first.
    /// </summary>
    private Queue<Projectile> _projectiles;

    private bool            _waitingForShotEnd;
    private bool            _waitingForProjectiles;
    private bool            _waitingForRagdoll;

    [Header("Params")]
    public float            ProjectileWaitDelay = 0.4f;
    public float            MoveDelay           = 0.5f;


    // Use this for initialization
    void Start() {
        Application.targetFrameRate = 60;

        _projectiles = new Queue<Projectile>();

        InitGame();

        if (Singleton<GameManager>.Instance.CanShowAds()) {
            GameAdManager.PreloadInterstitial();
        }

        GameAdManager.PreloadReward();
    }

    /// <summary>
    /// Until the GameManager singleton exists, reads its Instance and retries itself 0.1 s later
    /// through Invoke. Battle types without a case here, such as Ducks, never call PreGame from
    /// this method. The same is true when a pregame popup is already present.
    /// </summary>
    void InitGame() {
        if (!Singleton<GameManager>.InstanceCreated) {
            GameManager mng = Singleton<GameManager>.Instance;
            Invoke("InitGame", 0.1f);
            return;
        }

        CurrentMoveTimer = MoveTime;
        ThrowInfo = new ThrowInfo();
        CreateLevel();
        BattleUI.Init();
        switch (Singleton<BattleConfiguration>.Instance.BattleType) {
            case BattleTypeEnum.Tutorial:
            case BattleTypeEnum.Battle:
            case BattleTypeEnum.OnlinePVP:
                var pregamePopup = FindObjectOfType<PregamePopup>();
                if (pregamePopup == null) {
                    Instance.PreGame();
                }
                break;
            case BattleTypeEnum.Tournament:
                var tournamentPopup = FindObjectOfType<TournamentPregamePopup>();
                if (tournamentPopup == null) {
                    Instance.PreGame();
                }
                break;
        }
    }

    public void PauseGame() {
        Paused = true;
        // The pause blocks attacks immediately; UnpauseGame restores them only on PlayerA's turn,
        // so a bot turn stays without aim input.
        AimController.AbleToAttack = false;
    }

    public void UnpauseGame() {
        Paused = false;
        if (CurrentPlayer == PlayerA) {
            AimController.AbleToAttack = true;
        }
    }

    public void CreateLevel() {
        BattleConfiguration battle_config = Singleton<BattleConfiguration>.Instance;
        battle_config.InitBattleConfiguration();

        // Falls back to a debug configuration before the level prefab is read from battle_config.
        if (battle_config.Level == null) {
            BattleConfiguration.CreateDebugConfiguration();
        }

        var new_level = Instantiate(battle_config.Level.Prefab, Vector3.zero, Quaternion.identity, LevelContainer.transform);
        new_level.transform.localPosition = Vector3.zero;
        Level = new_level.GetComponent<Level>();
        // Reseeds Unity's random generator from the clock (ticks truncated to int), then draws the
        // level seed by scaling Random.value (0..1) by Int32.MaxValue and flooring.
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
        Level.RandomSeed = Mathf.FloorToInt(UnityEngine.Random.value * Int32.MaxValue);
        Level.GenerateLevel(Singleton<BattleConfiguration>.Instance.IsTutorial);

        // Player positions come from the generated level, so GenerateLevel must run before the
        // characters are created.
        var new_player_obj = Instantiate(CharacterPrefab, Level.PlayersPositions[0], Quaternion.identity);
        new_player_obj.name = "Player A";
        PlayerA                   = new_player_obj.GetComponent<Character>();
        PlayerA.BattleManager = this;
        PlayerA.InitCharacter(battle_config.PlayerA, false, false);

        var new_opponent_obj = Instantiate(CharacterPrefab, Level.PlayersPositions[1], Quaternion.identity);
        new_opponent_obj.name = "Player B";
        PlayerB = new_opponent_obj.GetComponent<Character>();
        PlayerB.BattleManager = this;
        PlayerB.InitCharacter(battle_config.PlayerB, true, battle_config.IsTutorial);

        // Tournament battles replace PlayerB's health and max health, and its bot difficulty, with
        // the current opponent's values.
        if (battle_config.BattleType == BattleTypeEnum.Tournament) {
            TournamentOpponent currentOpponent = battle_config.Tournament.CurrentOpponent;
            PlayerB.MaxHealth = PlayerB.Health = currentOpponent.Health;
            PlayerB.GetComponent<BotAI>().BotDifficulty = currentOpponent.Difficulty;
        }

        if (battle_config.BattleType == BattleTypeEnum.OnlinePVP) {
            PlayerB.GetComponent<BotAI>().RealBot = true;
            _second_chance_given = true;
        }
    }

    [ContextMenu("Pre Game")]
    public void PreGame() {
        Debug.Log("Pre Game");
        CamControl.TargetCharacter  = PlayerB;
        CamControl.State            = CameraController.CameraState.TargetCharacter;
        CamControl.SetRect(Level.CameraRect);
        CamControl.SideCam = false;
        // The greeting animation's length is used as the delay before StartBattle. GameStarted is
        // set now, but FixedUpdate's move timer only begins once StartBattle sets MoveTimerEnabled
        // and a CurrentPlayer.
        float greetings_time = PlayerB.SpineController.Greetings();
        Invoke("StartBattle", greetings_time);
        GameStarted = true;
        if (Singleton<GameManager>.Instance.CanShowBanner()) {
            GameAdManager.ShowBanner("battle");
        }
    }

    string GetPlayerName() {
        return CurrentPlayer == PlayerA ? StringExtension.Localized( "Player 1") : StringExtension.Localized( "Player 2");
    }

    /// <summary>
    /// Gives the turn to player and restores the full MoveTime timer. AbleToAttack is forced off
    /// again after SetAttacker while paused, so a pause still holds across a turn change.
    /// </summary>
    void SetCurrentPlayer(Character player) {
        Debug.LogFormat("Current Player - {0}", player);
        CurrentPlayer             = player;
        CurrentPlayer.ResetInactivity();
        AimController.SetAttacker(CurrentPlayer);
        if (Paused) {
            AimController.AbleToAttack = false;
        }
        CamControl.SetTarget        (CurrentPlayer);
        CurrentPlayer.StartTurn();
        CurrentMoveTimer = MoveTime;
    }

    public void StartBattle() {
        Debug.Log("Starting Battle");
        SetCurrentPlayer            (PlayerA);
        MoveTimerEnabled = true;
        BattleUI.ShowPlayer         (GetPlayerName(), 0.5f, 1.5f);
        OnBattleStarted.Invoke();
    }

    [ContextMenu("Update Move")]
    public void UpdateMove() {
        // No turn change while either character is a ragdoll. If CheckForEndGame returns true, the
        // end-of-game flow takes over and the turn stays put. Otherwise turns alternate, and a
        // null CurrentPlayer gives the turn to PlayerA.
        if (PlayerA.SpineController.InRagdoll || PlayerB.SpineController.InRagdoll) {
            return;
        }

        AimController.Clear();
        Debug.Log("Updating move");
        _target_hit = false;
        if (CheckForEndGame()) {
            return;
        }
        Character next_char = (CurrentPlayer == null || CurrentPlayer == PlayerB) ? PlayerA : PlayerB;
        SetCurrentPlayer(next_char);
        OnMoveUpdated.Invoke(next_char.IsBot);
        BattleUI.ShowPlayer(GetPlayerName(), 0, 1.5f);
    }

    void RemoveAllProjectiles() {
        var projectiles = FindObjectsOfType<Projectile>();
        foreach (var proj in projectiles) {
            Destroy(proj.gameObject);
        }
    }

    /// <summary>
    /// PlayerA's fatality on PlayerB: leftover projectiles are destroyed, both characters'
    /// inactivity is disabled and PlayerB is marked as in fatality.
    /// </summary>
    public void StartFatality() {
        InFatality = true;
        RemoveAllProjectiles();
        CamControl.SetTarget(PlayerA);
        SetCurrentPlayer(PlayerA);
        PlayerA.InactivityDisabled = true;
        PlayerA.SpineController.ForceIdle();

        PlayerB.InactivityDisabled  = true;
        PlayerB.InFatality          = true;
        PlayerA.StartFatality();
        BattleUI.Blur();
    }

    /// <summary>
    /// Plays "Finish Him!" on PlayerB and starts PlayerA's fatality 2.5 s later. InFatality is set
    /// at once, so a CheckForEndGame in between takes the fatality branch.
    /// </summary>
    public void StartFatalityAnimation() {
        CamControl.SetTarget(PlayerB.SpineController.Pelvis);
        PlayerB.SpineController.FinishHim();
        BattleUI.Blur();
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.Config.GameSettings.FinishHimSound);
        BattleUI.ShowPlayer(StringExtension.Localized("Finish Him!"), 0.1f, 3f);
        InFatality = true;
        Invoke("StartFatality", 2.5f);
    }

    /// <summary>
    /// Mirror of StartFatality for the bot's fatality on PlayerA.
    /// </summary>
    void StartBotFatality() {
        InFatality = true;
        RemoveAllProjectiles();
        CamControl.SetTarget(PlayerB);
        SetCurrentPlayer(PlayerB);
        PlayerA.InactivityDisabled = true;
        PlayerA.SpineController.FinishHim();
        PlayerA.InFatality = true;
        PlayerB.StartFatality();
        BattleUI.Blur();
    }

    /// <summary>
    /// PlayerA wins only with strictly more health; a tie goes to the bot-win animation. Either way
    /// EndGame runs 1.8 s later by name.
    /// </summary>
    public void StartEndGame() {
        Debug.Log("Start End Game");
        AimController.ShowTrajectory    = false;
        ShowDistanceToEnemy     = false;
        if (PlayerA.Health > PlayerB.Health) {
            CamControl.SetTarget(PlayerA);
            PlayerA.InactivityDisabled = true;
            PlayerA.SpineController.Win();
            Invoke("EndGameWinner", 1.8f);
        }
        else {
            CamControl.SetTarget(PlayerB);
            PlayerA.InactivityDisabled = true;
            PlayerB.SpineController.BotWin();
            Invoke("EndGameLoser", 1.8f);
        }
    }

    void EndGameWinner() {
        EndGame(true);
    }

    void EndGameLoser() {
        EndGame(false);
    }

    public void EnemyHitInFatality() {
        Invoke("StartEndGame", 5f);
    }

    public void ShowTryFatalityAgain() {
        BattleUI.ShowTryFatalityAgain();
    }

    /// <summary>
    /// Returns true whenever either health is at or below zero. If PlayerA leads: outside a
    /// fatality it starts "Finish Him!"; in a fatality that was attempted, it ragdolls PlayerB and
    /// ends in 2 s unless PlayerB is already in fatality; in an unattempted fatality with PlayerB
    /// in fatality, it offers a retry. Otherwise, e.g. A at 0 and B at 30: the first time, with a
    /// reward video available, a second chance is shown; later it moves to the bot's fatality or to
    /// PlayerA's ragdoll and end.
    /// </summary>
    public bool CheckForEndGame() {
        if (PlayerA.Health <= 0 || PlayerB.Health <= 0) {
            Debug.Log("Ending game");
            if (PlayerA.Health > PlayerB.Health) {
                if (InFatality) {
                    if (WasTryFinishFatality) {
                        CamControl.SetTarget(PlayerB.SpineController.Pelvis);
                        PlayerA.InactivityDisabled = true;

                        // adding edge case - if we can't finish because of lose check
                        if (!PlayerB.InFatality) {
                            PlayerB.SpineController.Ragdoll(false, false);
                            Invoke("StartEndGame", 2f);
                        }

                    }
                    else if (PlayerB.InFatality) {
                        Invoke("ShowTryFatalityAgain", 2f);
                    }

                } else {
                    StartFatalityAnimation();
                }
            }
            else {
                bool secondChanceAvailable = GameAdManager.RewardVideoAvailable;
                if (_second_chance_given || !secondChanceAvailable) {
                    CamControl.SetTarget(PlayerA.SpineController.Pelvis);
                    if (!PlayerA.InFatality) {
                        PlayerA.SpineController.FinishHim();
                        BattleUI.Blur();
                        Singleton<SoundManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.Config.GameSettings.FinishHimSound);
                        BattleUI.ShowPlayer(StringExtension.Localized("Finish Him!"), 0.1f, 3f);
                        Invoke("StartBotFatality", 2f);
                    }
                    else {
                        PlayerA.SpineController.Ragdoll(false, false);
                        Invoke("StartEndGame", 2f);
                    }
                }
                else {
                    CamControl.SetTarget(PlayerA.SpineController.Pelvis);
                    _second_chance_given = true;
                    BattleUI.ShowSecondChance();
                }
            }
            return true;
        }
        return false;
    }

    public void GiveSecondChance() {
        Debug.Log("Giving second chance");
        _second_chance_given                 = true;
        InFatality                           = false;
        Singleton<BattleConfiguration>.Instance.PlayerWon = false;
        // Health is MaxHealth times the configured fraction, rounded: MaxHealth 100 with 0.3 gives
        // 30. UpdateMove then passes the turn on.
        PlayerA.Health                       = Mathf.RoundToInt(PlayerA.MaxHealth * Singleton<GameManager>.Instance.Config.GameSettings.SecondChanceHealthPercent);
        PlayerB.GetComponent<BotAI>().SecondChanceGiven();
        UpdateMove();
    }

    /// <summary>
    /// Records the end time and sends the exit analytics when the application quits mid-battle.
    /// </summary>
    private void OnApplicationQuit() {
        Singleton<BattleConfiguration>.Instance.BattleEndDateTime = DateTime.Now;
        Singleton<BattleConfiguration>.Instance.SendGameExitAnalytics();
    }

    /// <summary>
    /// Sets all three wait flags. FixedUpdate and CheckForProjectiles clear them once the
    /// projectiles and ragdolls are done.
    /// </summary>
    public void StartWaiting() {
        _waitingForShotEnd    = true;
        _waitingForProjectiles = true;
        _waitingForRagdoll    = true;
    }

    /// <summary>
    /// Only the initial projectile of a throw resets ThrowInfo with the current player as attacker.
    /// The camera follows the projectile only when its weapon asks for it.
    /// </summary>
    public void ProjectileFired(Projectile proj, bool initial = false) {
        Debug.Log("Projectile Fired");
        AddProjectile(proj);
        if (initial) {
            ThrowInfo.Init  (CurrentPlayer, proj.WeaponData);
        }

        OnFired.Invoke();

        if (proj != null) {
            if (proj.WeaponData.SetAsCameraTarget) {
                CamControl.SetTarget(proj);
            }
        }
    }

    /// <summary>
    /// A projectile already queued is not added twice, so repeated reports keep the count right.
    /// </summary>
    public void AddProjectile(Projectile proj) {
        Debug.Log("Add Projectile");
        if (!_projectiles.Contains(proj)) {
            _projectiles.Enqueue(proj);
        }
    }

    /// <summary>
    /// When the last projectile leaves, the camera is moved off a projectile target that no longer
    /// exists. CheckForProjectiles is delayed so that projectiles added meanwhile keep the wait
    /// flag set.
    /// </summary>
    public void RemoveProjectile() {
        if (_projectiles.Count > 0) {
            _projectiles.Dequeue();
            Debug.LogFormat("Removing Projectile {0}", _projectiles.Count);
            if (_projectiles.Count == 0) {
                if (CamControl.TargetProjectile == null && CamControl.State == CameraController.CameraState.TargetProjectile) {
                    CamControl.SetTarget(OtherPlayer);
                }
                Invoke("CheckForProjectiles", ProjectileWaitDelay);
            }
        }
    }

    void CheckForProjectiles() {
        if (_projectiles.Count == 0) {
            _waitingForProjectiles = false;
        }
        else {
            _waitingForProjectiles = true;
        }
    }

    /// <summary>
    /// Damage above zero moves the camera to the player who was hit. FirstHit marks a PlayerA hit
    /// made before any hit or miss was recorded in the battle. Damage is rounded up per hit, so
    /// 12.2 and 3.1 add 13 and 4, giving 17.
    /// </summary>
    public void RegisterHit(float damage, bool headshot, Vector3 hit_position) {
        var battleConfig = Singleton<BattleConfiguration>.Instance;
        if (damage > 0) {
            CamControl.SetTarget( CurrentPlayer == PlayerA ? PlayerB : PlayerA );
        }
        if (CurrentPlayer == PlayerA && battleConfig.Hits == 0 && battleConfig.Misses == 0) {
            battleConfig.FirstHit = true;
        }
        if (headshot) {
            ThrowInfo.Headshots++;
        }
        ThrowInfo.Hits++;
        ThrowInfo.Miss = false;
        ThrowInfo.Damage += Mathf.CeilToInt(damage);
    }

    /// <summary>
    /// Stats are counted only for PlayerA's throws. A throw with several headshots adds one
    /// headshot, and every non-missing throw, headshot or not, adds one bodyshot and one hit.
    /// </summary>
    public void FinishThrow() {
        if (CurrentPlayer == PlayerA) {
            if (ThrowInfo.Miss) {
                Singleton<StatisticsManager>.Instance.MissesCount++;
                Singleton<BattleConfiguration>.Instance.Misses++;
            }
            else {
                if (ThrowInfo.Headshots > 0) {
                    Singleton<StatisticsManager>.Instance.HeadshotsCount++;
                    Singleton<BattleConfiguration>.Instance.Headshots++;
                }
                Singleton<StatisticsManager>.Instance.BodyshotsCount++;
                Singleton<BattleConfiguration>.Instance.Hits++;
            }
        }
        UpdateMove();
    }

    /// <summary>
    /// A win returns to the menu after DeadEnemyTimeout. A loss outside a fatality starts the bot's
    /// fatality instead, without scheduling a return here; a loss during a fatality returns after
    /// the same timeout.
    /// </summary>
    public void EndGame(bool player_won) {
        Singleton<BattleConfiguration>.Instance.PlayerWon = player_won;
        Singleton<BattleConfiguration>.Instance.GameEnded = true;
        Singleton<BattleConfiguration>.Instance.BattleEndDateTime = DateTime.Now;
        if (player_won) {
            Invoke("ReturnToMenu", Singleton<GameManager>.Instance.Config.GameSettings.DeadEnemyTimeout);
        }
        else if (!InFatality) {
            StartBotFatality();
        } else {
            Invoke("ReturnToMenu", Singleton<GameManager>.Instance.Config.GameSettings.DeadEnemyTimeout);
        }
    }

    /// <summary>
    /// Marks the battle as left, with its end time, before loading the menu; skipping a tutorial
    /// also raises its analytics call.
    /// </summary>
    public void ExitBattle() {
        GameEnded = true;
        Singleton<BattleConfiguration>.Instance.BattleEndDateTime = DateTime.Now;
        Singleton<BattleConfiguration>.Instance.GameLeft = true;
        if (Singleton<BattleConfiguration>.Instance.IsTutorial) {
            Singleton<AnalyticsManager>.Instance.TutorialSkippedEvent();
        }
        ReturnToMenu();
    }

    public void ReturnToMenu() {
        // The battles-since-ad counter is incremented and persisted on every return to the menu,
        // whether the battle was won, lost or left.
        int battles_since_ad = CustomPlayerPrefs.GetInt("BattlesSinceAd", 0);
        CustomPlayerPrefs.SetInt("BattlesSinceAd", ++battles_since_ad, true);
        GameAdManager.RemoveBanner();
        SceneManager.LoadSceneAsync("MainMenu");
    }

    /// <summary>
    /// In FixedUpdate, Time.deltaTime gives the fixed step. The move timer runs only on a human
    /// turn, and UpdateMove resets it through SetCurrentPlayer. The ragdoll flag is recomputed on
    /// every step. Clearing _waitingForShotEnd schedules FinishThrow once per throw.
    /// </summary>
    void FixedUpdate() {
        if (!GameStarted) { return; }
        if (LimitMoveTime && MoveTimerEnabled && !CurrentPlayer.IsBot) {
            CurrentMoveTimer -= Time.deltaTime;
            if (CurrentMoveTimer <= 0f) {
                UpdateMove();
            }
        }
        if (_waitingForShotEnd) {
            _waitingForRagdoll = PlayerA.SpineController.InRagdoll || PlayerB.SpineController.InRagdoll;
            if (!_waitingForRagdoll && !_waitingForProjectiles) {
                Invoke("FinishThrow", MoveDelay);
                _waitingForShotEnd = false;
            }
        }
    }
}
