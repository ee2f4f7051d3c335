using UnityEngine;

public class TestWeapon : MonoBehaviour {
	
	void FixedUpdate () {
        // Reads the mouse button inside FixedUpdate, so a release that falls between physics steps
        // may be missed.
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Fixed impulse of 100 toward the cursor, independent of distance.
            GetComponent<Rigidbody2D>().AddForce(100.0f * (mousePos - transform.position).normalized, ForceMode2D.Impulse);
        }
    }
}
