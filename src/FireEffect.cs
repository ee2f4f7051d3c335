/*
 * Makes a particle system emit over a Spine character's body. It switches on continuous mesh
 * building from colliders and emits from that mesh's renderer.
 */
using UnityEngine;

public class FireEffect : MonoBehaviour {
    public ParticleSystem _particles;
	// Use this for initialization
	void Start ()
    {
        
	}

    public void Activate(SpineController spine)
    {
        var shape = _particles.shape;
        shape.enabled = true;
        var meshBuilder = spine.GetComponentInChildren<MeshFromColliders>();
        meshBuilder.BuildMeshContiniously = true;
        shape.meshRenderer = meshBuilder.GetComponent<MeshRenderer>();
        _particles.Play();
    }
}
