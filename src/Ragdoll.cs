/*
 * Switches a character between animated and physics-driven poses. Start caches the Animator and
 * every child Rigidbody2D, so both switch methods need Start to have run.
 */
using UnityEngine;

public class Ragdoll : MonoBehaviour
{
    public GameObject Pivot;
    [System.NonSerialized]
    public Animator Animator;
    [System.NonSerialized]
    public Rigidbody2D[] Rigidbodies;

	void Start ()
    {
        Animator = GetComponent<Animator>();
        Rigidbodies = GetComponentsInChildren<Rigidbody2D>();
	}

    public void EnableRagdoll()
    {
        Animator.enabled = false;
        foreach (var rigidbody in Rigidbodies)
        {
            rigidbody.isKinematic = false;
            rigidbody.simulated = true;
            
            // Each body gets the configured ragdoll mass.
            rigidbody.mass = Singleton<GameManager>.Instance.Config.GameSettings.RagdollBodyWeight;
        }
    }

    public Vector3 GetPosition()
    {
        // Projects the pivot onto the surface of the first Level object found.
        Level level = FindObjectOfType<Level>();
        return level.GetPointOnLevel(Pivot.transform.position);
    }

    public void DisableRagdoll()
    {
        Animator.enabled = true;
        foreach (var rigidbody in Rigidbodies)
        {
            rigidbody.isKinematic = true;
            rigidbody.simulated = true;
            
            // Velocity and spin are zeroed as the bodies return to kinematic animation.
            rigidbody.velocity = Vector2.zero;
            rigidbody.angularVelocity = 0.0f;
        }
    }
}
