/*
 * Runs a timed duck-shooting round. It builds the level and player, spawns ducks in waves, turns
 * hits into score, gold and extra time, and grants one second chance before the round ends. Most
 * state lives in public counters read by Update: SpawnTimer paces spawns, EnemiesSpawned and
 * EnemiesVisible track the wave, and SecondsLeft is the countdown. InitGame waits for GameManager;
 * CreateLevel must run before ResetPlayer and StartWave, because they read the battle
 * configuration it loads. Delayed steps are chained with Invoke by method name.
 */
using Rewired;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class DucksManager : MonoBehaviour 
{
    public Text TimerText;
    public Text ScoreText;

    public int Score = 0;

    private BattleConfiguration _bc;
    public Level Level;
    public GameObject CharacterPrefab;
    public BattleEndScreen EndScreen;
    public Transform LevelContainer;

    public Character PlayerObject;

    public AimController AimController;
    
    private Queue<Projectile> _projectiles;

    public int WaveNumber = 0;
    public float SpawnTimer = 0;
    public float LoopTimer = 0;
    public int EnemiesSpawned = 0;
    public int EnemiesVisible = 0;
    public bool SpawnEnabled = false;
    public bool WaitingForEnd = false;
    public bool SecondChanceGiven = false;
    public bool GamePaused = false;
    public int BonusesLeft = 0;

    public float SecondsLeft = 60f;
    public float ProjectileWaitDelay = 0.4f;

    public float SpeedMultiplier = 1f;

    /// <summary>
    /// GamePaused starts true so Update does not count down until InitGame finishes, which may be
    /// retried over several frames.
    /// </summary>
    private void Start()
    {
        _projectiles = new Queue<Projectile>();

        Application.targetFrameRate = 60;
        GamePaused = true;
        InitGame();
        if (GameManager.Instance.CanShowAds())
        {
            GameAdManager.PreloadInterstitial();
        }
        GameAdManager.PreloadReward();
    }
    
    private void InitGame()
    {
	    // Reading Instance triggers creation. The method then retries every 0.1 seconds until
	    // GameManager reports that it exists.
	    if (!GameManager.InstanceCreated)
	    {
		    GameManager gm = GameManager.Instance; // let initialize
		    Invoke("InitGame", 0.1f);
		    return;
	    }

        CreateLevel();
        ResetPlayer();

        // Firing is enabled 1.8 seconds later by StartActivity. StartWave below already turns
        // spawning on.
        Invoke("StartActivity", 1.8f);

        SecondsLeft = Mathf.RoundToInt(_bc.Ducks.StartTime);
        Score = 0;

        SpeedMultiplier = _bc.Ducks.StartSpeed;

        SecondChanceGiven = false;

        StartWave();

        GamePaused = false;
        if (GameManager.Instance.CanShowBanner())
        {
            GameAdManager.ShowBanner("battle");
            AnalyticsManager.Instance.AdShowEvent("banner", "battle");
        }
    }
    
    public void StartWave()
    {
        SpawnTimer = Random.Range(_bc.Ducks.LoopEnemiesDelay.x, _bc.Ducks.LoopEnemiesDelay.y);
        LoopTimer = _bc.Ducks.LoopTime;
        EnemiesSpawned = 0;
        EnemiesVisible = 0;
        SpawnEnabled = true;
        WaitingForEnd = false;
        // The bonus count is drawn as a float and rounded; for example, a range of 1 to 3 can give
        // 1, 2 or 3.
        BonusesLeft = Mathf.RoundToInt(Random.Range(_bc.Ducks.BonusesPerLoop.x, _bc.Ducks.BonusesPerLoop.y));
        WaveNumber++;
    }
    
    public void SpawnEnemy()
    {
        EnemiesVisible++;
        EnemiesSpawned++;
        DuckEnemyConfiguration chosen = null;
        // Bonuses can appear only from the fourth spawn of a wave, with roughly a one-in-five
        // chance per spawn, until BonusesLeft runs out.
        if (BonusesLeft > 0 && EnemiesSpawned>3 && Random.Range(0f, 1f) > 0.8f)
        {
            BonusesLeft--;
            chosen = _bc.Ducks.Bonuses[Random.Range(0, _bc.Ducks.Bonuses.Count)];
        }
        else
        {
            // Weighted pick. With probabilities 1 and 3 the sum is 4, and a choice of 2.5 picks
            // the second.
            float sum = 0;
            foreach (DuckEnemyConfiguration enemy in _bc.Ducks.Enemies)
            {
                sum += enemy.Probability;
            }

            float choice = Random.Range(0f, sum);
            sum = 0;
            foreach (DuckEnemyConfiguration enemy in _bc.Ducks.Enemies)
            {
                sum += enemy.Probability;
                if (choice <= sum)
                {
                    chosen = enemy;
                    break;
                }
            }
        }
        
        GameObject enemyGo = GameObject.Instantiate(chosen.Prefab);
        DuckEnemy enemy_component = enemyGo.GetComponent<DuckEnemy>();
        enemy_component.Config = chosen;
        enemy_component.Init(this, SpeedMultiplier);

        // Reaching MaxPrefabs closes the wave: spawning stops and Update waits until no ducks
        // remain visible.
        if (EnemiesSpawned >= _bc.Ducks.MaxPrefabs)
        {
            SpawnEnabled = false;
            WaitingForEnd = true;
        }
        SpawnTimer = Random.Range(_bc.Ducks.LoopEnemiesDelay.x, _bc.Ducks.LoopEnemiesDelay.y);
    }

    /// <summary>
    /// Each kill adds one to the score and to the battle hit count, pays gold if the duck has any,
    /// and adds the duck's Time to the remaining seconds.
    /// </summary>
    public void AddKill(DuckEnemyConfiguration enemy, Vector3 position)
    {
        Score++;
        _bc.Hits++;

        if (enemy.Gold > 0)
        {
            Player.Instance.AddGold(enemy.Gold, true);
        }

        SecondsLeft += enemy.Time;
    }

    public void RemoveEnemy()
    {
        EnemiesVisible--;
    }

    private void StartActivity()
    {
        AimController.OnFire += OnFire;
        AimController.SetAttacker(PlayerObject);
        AimController.CurrentCharacter = PlayerObject;
        AimController.AbleToAttack = true;
        SpawnEnabled = true;
    }

    private void OnDisable()
    {
        AimController.OnFire -= OnFire;
    }
    
    /// <summary>
    /// The first call pauses the round and offers the second chance; the next call records a win
    /// and returns to the menu. GameEnded stops repeated calls from Update once the round has
    /// ended.
    /// </summary>
    public void EndGame()
    {
        if (_bc.GameEnded)
        {
            return;
        }
        
        SpawnEnabled = false;

        if (SecondChanceGiven)
        {
            _bc.GameEnded = true;
            _bc.PlayerWon = true;
            _bc.BattleEndDateTime = DateTime.Now;
            ReturnToMenu();
        }
        else
        {
            _bc.SecondChance = true;
            SecondChanceGiven = true;
            GamePaused = true;
            PauseGame();
            EndScreen.ShowSecondChance();
        }
    }

    private void OnApplicationQuit()
    {
        _bc.BattleEndDateTime = DateTime.Now;
        _bc.SendGameExitAnalytics();
    }
    
    public void GiveSecondChance()
    {
        SecondsLeft += _bc.Ducks.BonusSecondsForAd;

        ResumeGame();
    }

    public void PauseGame()
    {
        AimController.AbleToAttack = false;
        SpawnEnabled = false;
        GamePaused = true;
    }
    
    /// <summary>
    /// Spawning resumes only if the wave still has ducks left to spawn.
    /// </summary>
    public void ResumeGame()
    {
        AimController.AbleToAttack = true;
        // A wave that has spawned all its enemies waits for its end or the next wave.
        SpawnEnabled = EnemiesSpawned < _bc.Ducks.MaxPrefabs;
        GamePaused = false;
    }

    public void ExitBattle()
    {
        Singleton<BattleConfiguration>.Instance.GameLeft = true;
        GameAdManager.RemoveBanner();
        
        ReturnToMenu();
    }

    public void ReturnToMenu()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }

    public void CreateLevel()
    {
        _bc = Singleton<BattleConfiguration>.Instance;
	    _bc.InitBattleConfiguration();

	    if (_bc.Level == null)
	    {
		    BattleConfiguration.CreateDebugDucksConfiguration();
	    }

        GameObject levelObject = Instantiate(_bc.Level.Prefab, Vector3.zero, Quaternion.identity,
            LevelContainer.transform);
        levelObject.transform.localPosition = Vector3.zero;
        Level = levelObject.GetComponent<Level>();

        // Seeding from the clock's ticks gives each round a different level seed, which is then
        // drawn from that stream.
        UnityEngine.Random.InitState((int) DateTime.Now.Ticks);

        Level.RandomSeed = Mathf.FloorToInt(UnityEngine.Random.value * int.MaxValue);
        Level.GenerateLevel(true);
        
        GameObject playerObject = Instantiate(CharacterPrefab, 
	        Level.GetPointOnLevel(Vector3.zero), 
	        Quaternion.identity);
        playerObject.name = "Player A";
        PlayerObject = playerObject.GetComponent<Character>();
        PlayerObject.InitCharacter(_bc.PlayerA, false, false);
        PlayerObject.SpineController.DoNotUpdateFlip = true;
    }

    public void AddProjectile(Projectile proj)
    {
        Debug.Log("Add Projectile");
        // Contains keeps a projectile from being queued twice. RemoveProjectile dequeues by count,
        // not by which projectile finished.
        if (!_projectiles.Contains(proj))
        {
            _projectiles.Enqueue(proj);
        }
    }

    /// <summary>
    /// When the queue empties, CheckForProjectiles runs after ProjectileWaitDelay and, if the queue
    /// is still empty, schedules MoveToPlayer 2.2 seconds later.
    /// </summary>
    public void RemoveProjectile()
    {
        if (_projectiles.Count > 0)
        {
            _projectiles.Dequeue();
            if (_projectiles.Count == 0)
            {
                Invoke("CheckForProjectiles", ProjectileWaitDelay);
            }
        }
    }

    private void ResetPlayer()
    {
        PlayerObject.OverrideWeapon(_bc.Ducks.Weapons[Random.Range(0,_bc.Ducks.Weapons.Count)]);
        AimController.SetAttacker(PlayerObject);
    }

    /// <summary>
    /// Each shot schedules a new random weapon after ReloadTime.
    /// </summary>
    private void OnFire(Character player)
    {
        Invoke("ResetPlayer", _bc.Ducks.ReloadTime);
    }

    private void CheckForProjectiles()
    {
        if (_projectiles.Count == 0)
        {
            Invoke("MoveToPlayer", 2.2f);
        }
    }

    void Update()
    {
        // The timer shows minutes and zero-padded seconds from the rounded value; for example,
        // 75.4 rounds to 75 and displays as 1:15.
        int roundedTime = Mathf.RoundToInt(SecondsLeft);
        int minutes = roundedTime / 60;
        TimerText.text = string.Format("{0}:{1:00}", minutes, roundedTime - minutes * 60);
        ScoreText.text = string.Format("Count: {0}", Score);

        if (GamePaused)
        {
            return;
        }
        
        SecondsLeft -= Time.deltaTime;

        if (SecondsLeft < 0)
        {
            EndGame();
        }

        // The spawn timer has to drop below zero before a spawn, and SpawnEnemy then draws a new
        // delay.
        if (SpawnEnabled)
        {
            if (SpawnTimer >= 0)
            {
                SpawnTimer -= Time.deltaTime;
            }
            else
            {
                SpawnEnemy();
            }
        }
        else if (WaitingForEnd)
        {
            // Once every duck of a finished wave is gone, the speed multiplier rises and the next
            // wave starts after LoopPauseTime. WaitingForEnd is cleared first so this runs only
            // once per wave.
            if (EnemiesVisible <= 0)
            {
                WaitingForEnd = false;
                SpeedMultiplier += _bc.Ducks.SpeedIncrease;
                Invoke("StartWave", _bc.Ducks.LoopPauseTime);
            }
        }
    }
}
