/*
 * Asset describing a duck mode's timing, speeds, per-loop counts and delays, and the enemy, bonus
 * and weapon lists it draws from.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu()]
public class DucksConfiguration : ScriptableObject
{
    public bool Enabled = true;
    public float StartTime = 60;
    public float StartSpeed = 1;
    public float SpeedIncrease = 0.1f;
    public float LoopTime = 15;
    public float LoopPauseTime = 2;
    public float ReloadTime = 1;
    public int MaxPrefabs = 10;
    public float BonusSecondsForAd = 30;

    public string Name;
    public string LevelName;

    public Vector2 MinMaxHeight;

    public Vector2 LoopEnemiesCount;
    public Vector2 LoopEnemiesDelay;
    public Vector2 BonusesPerLoop;

    /// <summary>
    /// Enemies and Bonuses use the same DuckEnemyConfiguration type.
    /// </summary>
    public List<DuckEnemyConfiguration> Enemies;
    public List<DuckEnemyConfiguration> Bonuses;
    public List<WeaponData> Weapons;
}
