/*
 * Follows Target's Rigidbody2D in each physics step, moving a 5·Δt fraction of the way in x and y
 * while keeping its own z.
 */
using UnityEngine;

public class TestCamera : MonoBehaviour {

    public GameObject Target;
 
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
        Vector2 worldpos = Target.GetComponent<Rigidbody2D>().position;
        Vector3 targetpos = Vector3.Lerp(transform.position, worldpos, 5f * Time.deltaTime);
        transform.position = new Vector3(targetpos.x, targetpos.y, transform.position.z);
    }
}
