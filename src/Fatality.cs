using UnityEngine;

/// <summary>
/// A finishing move, held by WeaponData.Fatality.
/// </summary>
[CreateAssetMenu()]
public class Fatality : ScriptableObject
{
    /// <summary>
    /// Set on the target; its FireEffect burns along the target's ragdoll.
    /// </summary>
    public GameObject Effect;

    /// <summary>
    /// The target goes down for good under the effect, and the battle ends as after any hit in
    /// the finishing move.
    /// </summary>
    public static void ApplyFatality(Fatality fatality, Character target)
    {
        SpineController spine = target.SpineController;
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.Config.GameSettings.FatalitySound);
        spine.Ragdoll(false, true);
        GameObject effect = Instantiate(fatality.Effect, spine.Pelvis.transform.position, Quaternion.identity, spine.transform);
        effect.GetComponent<FireEffect>().Activate(spine);
        target.BattleManager.EnemyHitInFatality();
    }
}
