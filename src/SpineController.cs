using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Drives a character's Spine skeleton: aiming and throwing, facing, the held weapon, ragdoll and
/// damage marks, and the character's animations.
/// </summary>
public class SpineController : MonoBehaviour
{
    const string AimAnimation = "aim";
    const string ThrowAnimation = "throw";
    // The throw animation's event at the moment the weapon leaves the hand.
    const string ReleaseEvent = "release";
    const string GreetingAnimation = "greeting";
    const string WinAnimation = "win";
    const string FearAnimation = "fear";
    const string FinishHimAnimation = "finish_him";
    const string IdleTapAnimation = "idle_tap";
    static readonly string[] Interactions = { "interaction_1", "interaction_2" };

    public Character Character;
    public GameObject WeaponPrefab;
    public Transform WeaponOrigin;
    public GameObject Pelvis;
    public string IdleAnimation = "idle";

    public bool DefaultFlip;
    public bool DoNotUpdateFlip;
    public bool DisableRandomInteraction;
    public bool SoundMuted;

    public bool IsAiming { get; private set; }
    public bool InRagdoll { get; private set; }

    public bool IsIdle
    {
        get { return _skeleton.AnimationState.GetCurrent(0).Animation.Name == IdleAnimation; }
    }

    SkeletonAnimation _skeleton;
    Ragdoll _ragdoll;
    Rigidbody2D[] _parts;
    Vector3[] _partPositions;
    Transform _body;
    Transform _head;
    float _aimAngle;
    // Set once the body is to stay down: later hits that would let it get up do not.
    bool _keepRagdoll;

    void Awake()
    {
        _skeleton = GetComponent<SkeletonAnimation>();
        _skeleton.Initialize(false);
        _skeleton.AnimationState.Event += OnSpineEvent;
        _ragdoll = GetComponent<Ragdoll>();
        _parts = GetComponentsInChildren<Rigidbody2D>();
        _partPositions = new Vector3[_parts.Length];
        for (int i = 0; i < _parts.Length; i++)
        {
            _partPositions[i] = _parts[i].transform.localPosition;
        }
        _body = transform.Find("Body");
        _head = transform.Find("Body/Head");
        Idle();
    }

    void FixedUpdate()
    {
        // A part's collider counts only while physics drives the part, so that aim tests and
        // throws meet the hit colliders alone.
        foreach (Rigidbody2D part in _parts)
        {
            part.GetComponent<Collider2D>().enabled = !part.isKinematic;
        }
    }

    /// <summary>
    /// Faces the default way; facing left mirrors the bones and colliders too.
    /// </summary>
    public void UpdateFlip()
    {
        if (!DoNotUpdateFlip)
        {
            transform.localScale = new Vector3(DefaultFlip ? -1f : 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Shows the weapon the next throw releases in the hand.
    /// </summary>
    public void RefreshCachedWeapon()
    {
        WeaponOrigin.GetComponent<SpriteRenderer>().sprite = WeaponPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    public void StartAim()
    {
        IsAiming = true;
        RefreshCachedWeapon();
        _skeleton.AnimationState.SetAnimation(0, AimAnimation, true);
    }

    public void SetAim(float angle)
    {
        _aimAngle = angle;
    }

    public void StopAim()
    {
        IsAiming = false;
        Idle();
    }

    /// <summary>
    /// An idle character pretends to aim for a moment.
    /// </summary>
    public void FakeAim()
    {
        if (IsIdle)
        {
            SetAnimationAndIdle(AimAnimation);
        }
    }

    /// <summary>
    /// Plays the throw; its release event hands the new weapon to the character.
    /// </summary>
    public void Fire()
    {
        IsAiming = false;
        SetAnimationAndIdle(ThrowAnimation);
    }

    void OnSpineEvent(TrackEntry entry, Spine.Event e)
    {
        if (e.Name == ReleaseEvent)
        {
            GameObject weapon = Instantiate(WeaponPrefab, WeaponOrigin.position, Quaternion.identity);
            // The weapon leaves the hand pointing the way it was aimed.
            weapon.transform.Rotate(0f, 0f, -_aimAngle);
            Character.FinishFire(weapon);
        }
    }

    /// <summary>
    /// Plays the greeting and returns its length in seconds.
    /// </summary>
    public float Greetings()
    {
        SetAnimationAndIdle(GreetingAnimation);
        if (!SoundMuted)
        {
            // The menu's showcase has no battle character: it shows the player's current one.
            CharacterData data = Character != null ? Character._settings : Singleton<Player>.Instance.CurrentCharacter;
            Singleton<SoundManager>.Instance.PlayEffect(data.GreetingSound);
        }
        return _skeleton.Skeleton.Data.FindAnimation(GreetingAnimation).Duration;
    }

    public void Idle()
    {
        _skeleton.AnimationState.SetAnimation(0, IdleAnimation, true);
    }

    /// <summary>
    /// Idle at once, out of aiming and ragdoll.
    /// </summary>
    public void ForceIdle()
    {
        if (InRagdoll)
        {
            CancelInvoke("CalmRagdoll");
            GetUp();
        }
        IsAiming = false;
        Idle();
    }

    public void IdleTap()
    {
        SetAnimationAndIdle(IdleTapAnimation);
    }

    /// <summary>
    /// An idle character plays one of its interactions; with greeting, the greeting may be it.
    /// </summary>
    public void RandomInteraction(bool greeting)
    {
        if (DisableRandomInteraction || !IsIdle)
        {
            return;
        }
        if (greeting && Random.Range(0, Interactions.Length + 1) == 0)
        {
            Greetings();
        }
        else
        {
            SetAnimationAndIdle(Interactions[Random.Range(0, Interactions.Length)]);
        }
    }

    public void SetAnimationAndIdle(string animation)
    {
        _skeleton.AnimationState.SetAnimation(0, animation, false);
        _skeleton.AnimationState.AddAnimation(0, IdleAnimation, true, 0f);
    }

    public void Fear()
    {
        SetAnimationAndIdle(FearAnimation);
    }

    public void Win()
    {
        SetAnimationAndIdle(WinAnimation);
    }

    public void BotWin()
    {
        Win();
    }

    /// <summary>
    /// The beaten character staggers until the finishing move.
    /// </summary>
    public void FinishHim()
    {
        _skeleton.AnimationState.SetAnimation(0, FinishHimAnimation, true);
    }

    /// <summary>
    /// Goes limp; with recover it gets up once the ragdoll is calm, and thrown tosses it up.
    /// </summary>
    public void Ragdoll(bool recover, bool thrown)
    {
        StartRagdoll(recover);
        if (thrown)
        {
            float force = Singleton<GameManager>.Instance.Config.GameSettings.MaxImpactForce;
            _body.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, force), ForceMode2D.Impulse);
        }
    }

    /// <summary>
    /// Goes limp from a hit on the bone ("head" or "body"), pushed the way the hit went.
    /// </summary>
    public void Ragdoll(string bone, Vector3 hitPosition, Vector2 velocity, bool recover)
    {
        StartRagdoll(recover);
        float force = Mathf.Min(velocity.magnitude, Singleton<GameManager>.Instance.Config.GameSettings.MaxImpactForce);
        Rigidbody2D part = (bone == "head" ? _head : _body).GetComponent<Rigidbody2D>();
        part.AddForceAtPosition(velocity.normalized * force, hitPosition, ForceMode2D.Impulse);
    }

    void StartRagdoll(bool recover)
    {
        _keepRagdoll |= !recover;
        if (InRagdoll)
        {
            return;
        }
        InRagdoll = true;
        _skeleton.enabled = false;
        _ragdoll.EnableRagdoll();
        Invoke("CalmRagdoll", Singleton<GameManager>.Instance.Config.GameSettings.RagdollCalmTime);
    }

    // The battle waits for the calm time only; a body kept down stays limp after it.
    void CalmRagdoll()
    {
        InRagdoll = false;
        if (!_keepRagdoll)
        {
            GetUp();
        }
    }

    // Stands up where the ragdoll came to lie, with the bones back in their places.
    void GetUp()
    {
        InRagdoll = false;
        if (Character != null)
        {
            Character.transform.position = _ragdoll.GetPosition();
        }
        _ragdoll.DisableRagdoll();
        for (int i = 0; i < _parts.Length; i++)
        {
            _parts[i].transform.localPosition = _partPositions[i];
        }
        _skeleton.enabled = true;
        Idle();
    }

    public void DisableStoppingRagdoll()
    {
        _keepRagdoll = true;
    }

    /// <summary>
    /// The head comes off the body and flies, where dismembering is on.
    /// </summary>
    public void DetachHead()
    {
        GameSettings settings = Singleton<GameManager>.Instance.Config.GameSettings;
        if (!settings.DismemberEnabled)
        {
            return;
        }
        _head.SetParent(null);
        Rigidbody2D head = _head.GetComponent<Rigidbody2D>();
        head.isKinematic = false;
        Vector2 direction = new Vector2(Random.Range(-1f, 1f), 1f).normalized;
        head.AddForce(direction * Random.Range(settings.DismemberForce.x, settings.DismemberForce.y), ForceMode2D.Impulse);
        Singleton<SoundManager>.Instance.PlayEffect(settings.DismemberSound);
    }

    /// <summary>
    /// Darkens the damage mask nearest to the hit.
    /// </summary>
    public void AddDamageMask(Vector3 worldPosition, float size)
    {
        DamageMask nearest = null;
        foreach (DamageMask mask in GetComponentsInChildren<DamageMask>(true))
        {
            if (nearest == null || Vector3.Distance(mask.transform.position, worldPosition) < Vector3.Distance(nearest.transform.position, worldPosition))
            {
                nearest = mask;
            }
        }
        nearest.Enable(size);
    }
}
