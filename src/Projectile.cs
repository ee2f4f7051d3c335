using UnityEngine;

/// <summary>
/// A thrown weapon in flight: who threw it and with what, and how often it has bounced.
/// </summary>
public class Projectile : MonoBehaviour
{
    // Slower than this for SettleTime, the weapon has come to rest.
    const float SettleSpeed = 0.2f;
    const float SettleTime = 0.3f;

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

    Rigidbody2D _body;
    Level _level;
    DucksManager _ducksManager;
    int _levelLayer;
    bool _flying;
    float _stillTime;

    void Awake()
    {
        _body = GetComponent<Rigidbody2D>();
        _levelLayer = LayerMask.NameToLayer("Level");
    }

    /// <summary>
    /// Launches the weapon with the aim as its velocity; power and angle are the throw's as the
    /// player saw them.
    /// </summary>
    public void Fire(Vector3 aim, float power, float angle)
    {
        _body.velocity = aim;
        _flying = true;
        _level = FindObjectOfType<Level>();
        // Without a battle this is the ducks mode, whose manager counts the projectiles instead.
        if (BattleManager == null)
        {
            _ducksManager = FindObjectOfType<DucksManager>();
            _ducksManager.AddProjectile(this);
        }
        if (!AttackerIsBot)
        {
            Singleton<AnalyticsManager>.Instance.ThrowEvent(new ThrowEventParams { Player = Attacker.Name, Power = power, Angle = angle });
        }
    }

    public float GetSpeed()
    {
        return _body.velocity.magnitude;
    }

    void FixedUpdate()
    {
        if (!_flying)
        {
            return;
        }
        // Above the level it is still in flight: what goes up comes down.
        Vector3 position = transform.position;
        Rect level = _level.LevelRect;
        if (position.x < level.xMin || position.x > level.xMax || position.y < level.yMin)
        {
            Finish();
            return;
        }
        _stillTime = _body.velocity.magnitude < SettleSpeed ? _stillTime + Time.fixedDeltaTime : 0f;
        if (_stillTime >= SettleTime)
        {
            Finish();
        }
    }

    /// <summary>
    /// Bounces off the level, bursts where a splash weapon lands and sticks in a character it
    /// hits; other things, such as ducks, do not stop it.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!_flying)
        {
            return;
        }
        bool splash = WeaponData.SplashDamage > 0f;
        if (collision.gameObject.layer == _levelLayer)
        {
            Bounces++;
            if (splash)
            {
                Splash();
            }
            return;
        }
        Character target = collision.gameObject.GetComponentInParent<Character>();
        if (target == null)
        {
            return;
        }
        target.AddEffect(collision, !splash);
        if (splash)
        {
            Splash();
        }
        else
        {
            target.GetComponent<CharacterHitbox>().StickDamage(transform.position, Attacker, WeaponData, AttackerIsBot);
            Finish();
        }
    }

    void Splash()
    {
        foreach (CharacterHitbox hitbox in FindObjectsOfType<CharacterHitbox>())
        {
            if (Vector3.Distance(hitbox.transform.position, transform.position) < WeaponData.SplashRadius)
            {
                // Only the player's splash on the bot is the player's hit; a thrower's splash on
                // itself is not (ducks mode has no battle to count it in).
                hitbox.SplashDamage(transform.position, Attacker, WeaponData, AttackerIsBot || !hitbox.GetComponent<Character>().IsBot);
            }
        }
        Finish();
    }

    // Tells the manager that counts the throw's projectiles, and goes.
    void Finish()
    {
        _flying = false;
        if (BattleManager != null)
        {
            BattleManager.RemoveProjectile();
        }
        else
        {
            _ducksManager.RemoveProjectile();
        }
        Destroy(gameObject);
    }
}
