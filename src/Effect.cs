using UnityEngine;

/// <summary>
/// A hit effect on its own prefab.
/// </summary>
public class Effect : MonoBehaviour
{
    public float LifeTime = 2f;

    public static void CreateEffect(GameObject prefab, Vector3 position)
    {
        Instantiate(prefab, position, Quaternion.identity).GetComponent<Effect>().Fire();
    }

    /// <summary>
    /// Plays the effect's particles and removes it once they are done; with blood off it goes at once.
    /// </summary>
    public void Fire()
    {
        if (!CustomPlayerPrefs.GetBool("BloodEnabled", true))
        {
            Destroy(gameObject);
            return;
        }
        foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>())
        {
            particles.Play();
        }
        Destroy(gameObject, LifeTime);
    }
}
