using UnityEngine;

/// <summary>
/// A finishing move, held by WeaponData.Fatality.
/// </summary>
[CreateAssetMenu()]
public class Fatality : ScriptableObject
{
    public static void ApplyFatality(Fatality fatality, Character target)
    {
    }
}
