using UnityEngine;

/// <summary>
/// A thrown weapon in flight: who threw it and with what, and how often it has bounced.
/// </summary>
public class Projectile : MonoBehaviour
{
    public CharacterData Attacker;
    public bool AttackerIsBot;
    public BattleManager BattleManager;
    public WeaponData WeaponData;
    /// <summary>
    /// The weapon whose projectile spawned this one, if any.
    /// </summary>
    public WeaponData ParentWeaponData;
    public int Bounces;
    /// <summary>
    /// The animation a character hit by this plays; empty for none.
    /// </summary>
    public string PlayAnimationOnHit = string.Empty;

    public void Fire(Vector3 aim, float power, float angle)
    {
    }

    public float GetSpeed()
    {
        return 0f;
    }
}
