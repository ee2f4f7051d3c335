using UnityEngine;

/// <summary>
/// Drives a character's Spine skeleton: aiming and throwing, facing, the held weapon, ragdoll and
/// damage marks, and the character's animations.
/// </summary>
public class SpineController : MonoBehaviour
{
    public Character Character;
    public GameObject WeaponPrefab;
    public Transform WeaponOrigin;
    public GameObject Pelvis;
    public string IdleAnimation;

    public bool DefaultFlip;
    public bool DoNotUpdateFlip;
    public bool DisableRandomInteraction;
    public bool SoundMuted;

    public bool IsAiming { get; private set; }
    public bool IsIdle { get; private set; }
    public bool InRagdoll { get; private set; }

    public void UpdateFlip()
    {
    }

    public void RefreshCachedWeapon()
    {
    }

    public void StartAim()
    {
    }

    public void SetAim(float angle)
    {
    }

    public void StopAim()
    {
    }

    public void FakeAim()
    {
    }

    public void Fire()
    {
    }

    /// <summary>
    /// Plays the greeting and returns its length in seconds.
    /// </summary>
    public float Greetings()
    {
        return 0f;
    }

    public void Idle()
    {
    }

    public void ForceIdle()
    {
    }

    public void IdleTap()
    {
    }

    public void RandomInteraction(bool arg)
    {
    }

    public void SetAnimationAndIdle(string animation)
    {
    }

    public void Fear()
    {
    }

    public void Win()
    {
    }

    public void BotWin()
    {
    }

    public void FinishHim()
    {
    }

    public void Ragdoll(bool arg1, bool arg2)
    {
    }

    public void Ragdoll(string bone, Vector3 hitPosition, Vector2 velocity, bool arg4)
    {
    }

    public void DisableStoppingRagdoll()
    {
    }

    public void DetachHead()
    {
    }

    public void AddDamageMask(Vector3 worldPosition, float size)
    {
    }
}
