/*
 * Asset holding one duck-mode enemy or bonus type: prefab, weight, gold, time, speed and spawn
 * height.
 */
using UnityEngine;

[CreateAssetMenu()]
public class DuckEnemyConfiguration : ScriptableObject
{
    public bool Enabled;
    public string Name;
    public float Probability = 1;
    public GameObject Prefab;
    public int Gold;
    public int Time;
    public Vector2 Speed;
    public Vector2 SpawnHeight;
    public GameObject HitEffect;
}
