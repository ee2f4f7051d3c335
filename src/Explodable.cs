using UnityEngine;

/// <summary>
/// Breaks its object into fragments.
/// </summary>
public class Explodable : MonoBehaviour
{
    public void explode(float force)
    {
    }
}
