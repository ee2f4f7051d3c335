using UnityEngine;

public class FireEffect : MonoBehaviour {
    public ParticleSystem _particles;
	// Use this for initialization
	void Start ()
    {
        
	}

    public void Activate(SpineController _spine)
    {
        // ShapeModule is a struct view of the particle system, so changes made through it still
        // apply.
        var _shape = _particles.shape;
        _shape.enabled = true;
        var _meshBuilder = _spine.GetComponentInChildren<MeshFromColliders>();
        // Keeps the collider mesh rebuilding, so particles follow the moving ragdoll.
        _meshBuilder.BuildMeshContiniously = true;
        _shape.meshRenderer = _meshBuilder.GetComponent<MeshRenderer>();
        _particles.Play();
    }
}
