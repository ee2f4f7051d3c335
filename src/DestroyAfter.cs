using UnityEngine;

public class DestroyAfter : MonoBehaviour 
{
    public float Delay = 3f;

	// Use this for initialization
	void Start () 
	{
        // Delay is in seconds and is read only in Start. Changing it later has no effect.
        Destroy(gameObject, Delay);
	}
}
