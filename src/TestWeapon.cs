using UnityEngine;

public class TestWeapon : MonoBehaviour {
	
	void Update () {
        // Read every frame, so no release is missed between physics steps.
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Fixed impulse of 100 toward the cursor, independent of distance.
            GetComponent<Rigidbody2D>().AddForce(100.0f * (mousePos - transform.position).normalized, ForceMode2D.Impulse);
        }
    }
}
