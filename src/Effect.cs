using UnityEngine;

/// <summary>
/// A hit effect on its own prefab.
/// </summary>
public class Effect : MonoBehaviour
{
    public static void CreateEffect(GameObject prefab, Vector3 position)
    {
    }

    public void Fire()
    {
    }
}
