/*
 * Represents one fighter in a battle. InitCharacter spawns the configured prefab as a child and
 * sets up its SpineController, weapon prefab, facing and health. It also adds a BotAI for bots and
 * a CharacterHitbox for collisions. Firing happens in two steps: Fire stores the aim and starts
 * the Spine fire, then FinishFire receives the weapon object, sets up its Projectile with the
 * chosen weapon data and launches it. Health falls through two Hit overloads, one by splash
 * distance and one by collision with headshot handling. FixedUpdate plays idle actions for a
 * waiting human and runs the bot's Think on its turn.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public BattleManager BattleManager;
    public bool PlayerControlled;
    public bool IsBot;
    public bool InactivityDisabled;
    public bool IsLeft;
    public bool InFatality;
    
    public int MaxHealth;
    public int Health;
    /// <summary>
    /// Range in seconds, from x to y, for each idle countdown.
    /// </summary>
    Vector2 _inactivity_delay = new Vector2(5, 10);

    [HideInInspector]
    public CharacterData _settings;
    WeaponData _weaponDataOverride;
    Vector3 _currentAim;
    BotAI _bot_ai;
    [HideInInspector] public SpineController SpineController;
    float _initial_power;
    float _inactivity_timer;
    float _initial_angle;
    bool _is_aim;
    
    /// <summary>
    /// The stored override also takes precedence in InitCharacter and FinishFire.
    /// </summary>
    public void OverrideWeapon(WeaponData weapon)
    {
        _weaponDataOverride = weapon;
        // Before InitCharacter there is no spine controller yet; InitCharacter applies the override.
        if (_weaponDataOverride != null && SpineController != null)
        {
            SpineController.WeaponPrefab = _weaponDataOverride.WeaponPrefab;
            SpineController.RefreshCachedWeapon();
        }
    }
    
    public void InitCharacter(CharacterData settings, bool isBot, bool handicapped = false)
    {
        _is_aim = false;
        _settings = settings;

        // Created as a child at this object's position, so the model moves with this Character.
        GameObject characterInstance = Instantiate(settings.CharacterPrefab, transform.position, Quaternion.identity, transform);

        SpineController = characterInstance.GetComponent<SpineController>();
        SpineController.Character = this;

        if (_weaponDataOverride != null)
        {
            SpineController.WeaponPrefab = _weaponDataOverride.WeaponPrefab;
        }
        else
        {
            SpineController.WeaponPrefab = _settings.WeaponData.WeaponPrefab;
        }

        // A bot gets its own BotAI, whose Start reads this Character's BattleManager.
        if (isBot)
        {
            IsBot = true;
            _bot_ai = gameObject.AddComponent<BotAI>();
        }

        // Humans stand on the left and bots on the right, where the Spine model is flipped.
        IsLeft = !IsBot;

        SpineController.DefaultFlip = !IsLeft;
        SpineController.UpdateFlip();

        // With 1 health, any hit dealing more than 0 damage takes health to 0.
        if (handicapped)
        {
            MaxHealth = Health = 1;
        }
        else
        {
            MaxHealth = Health = _settings.Health;
        }

        // CharacterHitbox.Init also adds a kinematic Rigidbody2D to this object.
        CharacterHitbox hitbox = gameObject.AddComponent<CharacterHitbox>();
        hitbox.Init(this, BattleManager);

        ResetInactivity();
    }

    public void StartFatality()
    {
        // With no fatality weapon set, the current prefab is kept. The refresh runs either way,
        // and random interactions are then disabled.
        if (_settings.FatalityWeaponData != null)
        {
            SpineController.WeaponPrefab = _settings.FatalityWeaponData.WeaponPrefab;
        }

        SpineController.RefreshCachedWeapon();
        SpineController.DisableRandomInteraction = true;
    }

    public void AddEffect(Collision2D collision, bool sticked = false)
    {
        // A missing prefab for the chosen kind means no effect is spawned.
        GameObject prefab = sticked ? _settings.StickEffect : _settings.HitEffect;

        if (prefab == null)
        {
            return;
        }

        // Spawned at the first contact point and parented to the object that was hit.
        GameObject hitEffect = Instantiate(prefab, collision.contacts[0].point, Quaternion.identity, collision.gameObject.transform);
        Effect effect = hitEffect.GetComponent<Effect>();
        effect.Fire();
    }

    public void FinishGreeting()
    {
        if(!BattleManager.GameEnded)
        {
            BattleManager.StartBattle();
        }
    }

    /// <summary>
    /// An angle of −999 means no angle was given. The angle is applied only if already aiming, so
    /// the first call with aiming true starts aiming without setting it. Any call also restarts the
    /// idle countdown.
    /// </summary>
    public void SetAim(bool is_aiming, float angle = -999)
    {
        ResetInactivity();
        _is_aim = is_aiming;

        if (SpineController.IsAiming && angle > -999)
        {
            SpineController.SetAim(angle);
        }

        if (is_aiming && !SpineController.IsAiming)
        {
            SpineController.StartAim();
        }

        if (!is_aiming && SpineController.IsAiming)
        {
            SpineController.StopAim();
        }
    }

    /// <summary>
    /// Only stores values and starts the Spine fire. The projectile is launched later in FinishFire
    /// with these stored values.
    /// </summary>
    public void Fire(Vector3 aim, float power = 0, float angle = 0)
    {
        _currentAim = aim;
        _initial_power = power;
        _initial_angle = angle;

        SpineController.Fire();
    }

    public void TestFire()
    {
        // Test shot: the direction (1,1) normalised and scaled to speed 24, about (16.97, 16.97),
        // with both players' health set back to 100.
        _initial_power = 1;
        _initial_angle = 45;
        _currentAim = new Vector3(1, 1, 0);
        _currentAim.Normalize();
        _currentAim = 24 * _currentAim;

        BattleManager.PlayerA.Health = 100;
        BattleManager.PlayerB.Health = 100;

        Fire(_currentAim, _initial_power, _initial_angle);
    }

    public void FinishFire(GameObject weapon)
    {
        Projectile projectile = weapon.GetComponent<Projectile>();
        Rigidbody2D wbody = weapon.GetComponent<Rigidbody2D>();
        // Turning kinematic off lets physics move the weapon once it is fired.
        wbody.isKinematic = false;
        projectile.Attacker = _settings;
        // Weapon data is chosen in this order: the character's default, then an override, then the
        // fatality weapon while the battle is in fatality.
        projectile.WeaponData = _settings.WeaponData;

        if (_weaponDataOverride != null)
        {
            projectile.WeaponData = _weaponDataOverride;
        }

        if (BattleManager != null && BattleManager.InFatality && _settings.FatalityWeaponData != null)
        {
            projectile.WeaponData = _settings.FatalityWeaponData;
        }
        projectile.AttackerIsBot = IsBot;
        projectile.BattleManager = BattleManager;

        Debug.DrawRay(weapon.transform.position, _currentAim, Color.red, 2);
        projectile.Fire(_currentAim, _initial_power, _initial_angle);

        if (BattleManager != null)
        {
            // Both battle notifications are skipped when no BattleManager is set.
            BattleManager.StartWaiting();
            BattleManager.ProjectileFired(projectile, true);
        }
    }

    public void Hit(Vector3 hitPosition, CharacterData attacker, WeaponData weapon,bool from_bot = true)
    {
        // Splash damage depends on the distance from the hit position to this character's origin.
        float damage = weapon.GetSplashDamage((transform.position - hitPosition).magnitude);

        // In the tutorial, bot hits deal exactly 1.
        if(from_bot && Singleton<BattleConfiguration>.Instance.IsTutorial)
        {
            damage = 1.0f;
        }

        Debug.Log("Hit Target with splash damage");
        // Damage is rounded up, so 2.1 becomes 3, and Health stays within 0 to MaxHealth.
        Health = Mathf.Clamp(Health - Mathf.CeilToInt(damage), 0, MaxHealth);

        if (Health <= 0)
        {
            SpineController.Ragdoll(true, true);
        }
        else
        {
            SpineController.Fear();
        }
        // Only attacks that are not from a bot update statistics and register a hit. The parameter
        // defaults to true.
        if (!from_bot)
        {
            Singleton<StatisticsManager>.Instance.SplashDamageCount++;
            Singleton<StatisticsManager>.Instance.TotalDamageApplied += damage;
            BattleManager.RegisterHit(damage, false, hitPosition);
        }
    }

    public void Hit(Collision2D collision, Vector3 hit_pos, CharacterData attacker, WeaponData weapon, int bounces = 0, string bone = "body", bool from_bot = true)
    {
        bool isHeadshot = (bone == "head");
        Vector2 velocity = collision.relativeVelocity;
        // Body damage uses impact speed and bounce count. A headshot replaces it with headshot
        // damage based on speed alone.
        float damage = weapon.GetContactDamage(velocity.magnitude, bounces);
        if (isHeadshot)
        {
            Singleton<SoundManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.Config.GameSettings.HeadshotSound);
            // Mask strength grows with speed up to a cap. At speed 15 the head gets 0.5/3 ≈ 0.17,
            // and the body, using /50, gets 0.1.
            SpineController.AddDamageMask(hit_pos, Mathf.Clamp01(velocity.magnitude / 30) / 3);
            damage = weapon.GetHeadshotDamage(velocity.magnitude);
            Debug.LogFormat("Hit Target Headshot. Velocity: {0}. Damage: {1}", velocity.magnitude, damage);
            if (!from_bot)
            {
                Singleton<StatisticsManager>.Instance.HeadshotsCount++;
            }
        }
        else
        {
            Debug.LogFormat("Hit Target. Velocity: {0}. Damage: {1}", velocity.magnitude, damage);
            SpineController.AddDamageMask(hit_pos, Mathf.Clamp01(velocity.magnitude / 50) / 3);
            if (!from_bot)
            {
                Singleton<StatisticsManager>.Instance.BodyshotsCount++;
            }
        }

        // Impacts slower than ContactDamageVelocity.x deal 0 damage, headshot or not. The hit is
        // still registered and the ragdoll still starts.
        if(collision.relativeVelocity.magnitude < weapon.ContactDamageVelocity.x)
        {
            damage = 0;
            Debug.Log("Projectile too slow");
        }
        else
        {
            if (from_bot && Singleton<BattleConfiguration>.Instance.IsTutorial)
            {
                damage = Random.Range(1f, 5f);
            }
            // The lower bound here is −1, so a direct killing hit can leave Health at −1.
            Health = Mathf.Clamp(Health - Mathf.CeilToInt(damage), -1, MaxHealth);
            // The sound follows the health after the hit: hurt above 0, death otherwise.
            Singleton<SoundManager>.Instance.PlayEffect(Health > 0 ? _settings.HurtSound : _settings.DeathSound);
            if (!from_bot)
            {
                Singleton<StatisticsManager>.Instance.TotalDamageApplied += damage;
            }
        }
        if (!from_bot)
        {
            BattleManager.RegisterHit(damage, isHeadshot, hit_pos);
        }
        // Every direct hit, even one dealing 0 damage, points the camera at the pelvis and
        // ragdolls the character at the struck bone.
        BattleManager.CamControl.SetTarget(SpineController.Pelvis.transform);
        SpineController.Ragdoll(bone, hit_pos, velocity, true);
    }

    public void StartTurn()
    {
        // Only bots need a turn start; it resets their AI state machine.
        if (IsBot)
        {
            _bot_ai.StartTurn();
        }
    }

    public void ResetInactivity()
    {
        // With the default range this gives 5 to 10 seconds.
        _inactivity_timer = UnityEngine.Random.Range(_inactivity_delay.x, _inactivity_delay.y);
    }

    void FixedUpdate()
    {
        // Idle actions are only for non-bots, while it is their turn or when no battle is set.
        if (!IsBot)
        {
            if (BattleManager == null || BattleManager.CurrentPlayer == this)
            {
                _inactivity_timer -= Time.deltaTime;
                if (_inactivity_timer <= 0 && !InactivityDisabled)
                {
                    // The integer Random.Range excludes the upper bound, giving 0 or 1 with equal
                    // chance.
                    switch(Random.Range(0, 2))
                    {
                        case 0:
                            SpineController.RandomInteraction(false);
                            break;
                        case 1:
                            SpineController.FakeAim();
                            break;
                    }
                    ResetInactivity();
                }   
            }
        }
        // A bot thinks once per physics step on its turn, unless inactivity is disabled.
        if (BattleManager != null && !InactivityDisabled && IsBot && BattleManager.CurrentPlayer == this)
        {
            _bot_ai.Think(Time.fixedDeltaTime);
        }
    }
}
