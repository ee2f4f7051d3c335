using UnityEngine;

/// <summary>
/// A thrown weapon: its prefab and its damage rules.
/// </summary>
[CreateAssetMenu()]
public class WeaponData : ScriptableObject
{
    public GameObject WeaponPrefab;
    public bool SetAsCameraTarget;

    /// <summary>
    /// Contact damage from the speed in x (slower hits do no damage) to the speed in y and above.
    /// </summary>
    [Header("Damage")]
    public Vector2 ContactDamageVelocity = new Vector2(5f, 20f);
    public Vector2 ContactDamage = new Vector2(10f, 40f);
    /// <summary>
    /// Each bounce before the hit multiplies the contact damage by this.
    /// </summary>
    public float BounceDamageMultiplier = 0.5f;
    public float HeadshotMultiplier = 2f;
    /// <summary>
    /// Splash damage at the point of impact; it falls to 0 at SplashRadius.
    /// </summary>
    public float SplashDamage;
    public float SplashRadius = 1f;

    [Header("Fatality")]
    public Fatality Fatality;
    public bool FatalityDetachesHead;

    public float GetContactDamage(float speed, int bounces)
    {
        float damage = Mathf.Lerp(ContactDamage.x, ContactDamage.y, Mathf.InverseLerp(ContactDamageVelocity.x, ContactDamageVelocity.y, speed));
        return damage * Mathf.Pow(BounceDamageMultiplier, Mathf.Max(bounces, 0));
    }

    /// <summary>
    /// A headshot counts no bounces and is multiplied by HeadshotMultiplier.
    /// </summary>
    public float GetHeadshotDamage(float speed)
    {
        return GetContactDamage(speed, 0) * HeadshotMultiplier;
    }

    public float GetSplashDamage(float distance)
    {
        return SplashDamage * Mathf.Clamp01(1f - distance / SplashRadius);
    }
}
