/*
 * Receives projectile collisions for a Character and turns them into damage or fatality outcomes.
 * Init must run before any collision: it stores the Character and BattleManager and adds a
 * kinematic Rigidbody2D. Awake caches the projectiles layer. StickDamage and SplashDamage both
 * forward to the Character's distance-based Hit. A character in fatality ends the game and
 * receives a fatality or a plain hit; otherwise the collision-based Hit runs.
 */
using UnityEngine;
using Spine.Unity;

public class CharacterHitbox: MonoBehaviour
{
    private int _projectilesLayer;
    private BattleManager _battleManager;
    private Character _character;

    private void Awake()
    {
        _projectilesLayer = LayerMask.NameToLayer("Projectiles");
    }

    public void Init(Character character, BattleManager battle_manager)
    {
        _character = character;
        _battleManager = battle_manager;
        var rigi = gameObject.AddComponent<Rigidbody2D>();
        rigi.isKinematic = true;
    }

    public void StickDamage(Vector3 position, CharacterData attacker, WeaponData weapon, bool from_bot)
    {
        _character.Hit(position, attacker, weapon, from_bot);
    }

    public void SplashDamage(Vector3 position, CharacterData attacker, WeaponData weapon, bool from_bot)
    {
        _character.Hit(position, attacker, weapon, from_bot);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.layer != _projectilesLayer)
        {
            return;
        }

        // The collider hit on this side belongs to a bone child. Its parent's name, such as head,
        // is passed on as the bone.
        Transform bone = other.otherCollider.transform.parent;

        Projectile projectile = other.gameObject.GetComponent<Projectile>();
        WeaponData weapon = projectile.WeaponData;
        Vector3 hit_pos = other.otherCollider.transform.position;
        if(_character.InFatality)
        {
            // The configuration's fatality flag is set only when a human is the current player.
            if(!_battleManager.CurrentPlayer.IsBot)
            {
                Singleton<BattleConfiguration>.Instance.Fatality = true;
                _battleManager.WasTryFinishFatality = true;
            }

            _battleManager.GameEnded = true;

            // The fatality comes from the weapon, then from its parent weapon. If neither has one,
            // a plain hit is applied with ragdoll stopping disabled.
            if (weapon.Fatality != null)
            {
                Fatality.ApplyFatality(weapon.Fatality, _character);
            }
            else if (projectile.ParentWeaponData != null && projectile.ParentWeaponData.Fatality != null)
            {
                Fatality.ApplyFatality(projectile.ParentWeaponData.Fatality, _character);
            }
            else
            {
                _character.Hit(other, hit_pos, projectile.Attacker, weapon, projectile.Bounces - 1, bone.name, projectile.AttackerIsBot);
                _character.SpineController.DisableStoppingRagdoll();
                _battleManager.EnemyHitInFatality();
            }
            if (weapon.FatalityDetachesHead)
            {
                _character.SpineController.DetachHead();
            }
        }
        else
        {
            // The on-hit animation starts before Hit, which then ragdolls the character.
            if (projectile.PlayAnimationOnHit != string.Empty)
            {
                _character.SpineController.SetAnimationAndIdle(projectile.PlayAnimationOnHit);
            }
            _character.Hit(other, hit_pos, projectile.Attacker, weapon, projectile.Bounces - 1, bone.name, projectile.AttackerIsBot);
        }
    }
}
