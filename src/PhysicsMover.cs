/*
 * Runs a Rigidbody2D under physics until it settles: StartPhysics makes it non-kinematic and
 * starts a MinTime grace period, after which Update stops physics on the first frame whose
 * movement since the previous frame is below MovementThreshold.
 */
using UnityEngine;

public class PhysicsMover : MonoBehaviour {

	public bool PhysicsEnabled;
	public Vector3 PreviousPosition;
	public float MinTime = 0.2f;
	public float MovementThreshold = 0.002f;

	private float _timer;
	private Rigidbody2D _rigidBody;

	// Use this for initialization
	void Start () {
		_rigidBody = GetComponent<Rigidbody2D> ();
		PreviousPosition = transform.position;
	}

	public void StartPhysics()
	{
		_timer = MinTime;
		PhysicsEnabled = true;
		_rigidBody.isKinematic = false;
	}

	public void StopPhysics()
	{
		PhysicsEnabled = false;
		_rigidBody.isKinematic = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (!PhysicsEnabled)
			return;

		_timer -= Time.deltaTime;

		if (_timer <= 0f)
		{
			if ((transform.position - PreviousPosition).magnitude < MovementThreshold)
				StopPhysics();
		}

		PreviousPosition = transform.position;
	}
}
