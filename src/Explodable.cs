using UnityEngine;

/// <summary>
/// Breaks its object into fragments.
/// </summary>
public class Explodable : MonoBehaviour
{
    /// <summary>
    /// The fragments are the object's hidden children with a Rigidbody2D: they come free and fly
    /// outward with the force, and the whole object goes.
    /// </summary>
    public void explode(float force)
    {
        foreach (Rigidbody2D fragment in GetComponentsInChildren<Rigidbody2D>(true))
        {
            if (fragment.gameObject == gameObject)
            {
                continue;
            }
            fragment.transform.SetParent(null);
            fragment.gameObject.SetActive(true);
            fragment.isKinematic = false;
            fragment.AddForce((fragment.transform.position - transform.position).normalized * force, ForceMode2D.Impulse);
        }
        Destroy(gameObject);
    }
}
