/*
 * On each left click or touch start, finds the 2D collider under the pointer. If that collider
 * sits under a SpineController, adds a damage mask of size 0.2 at the click's world position.
 */
using UnityEngine;

public class SpineDamager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {

            Vector2 pos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
            GameObject go = ClickSelect();
            if (go != null)
            {
                // The controller is searched from the hit object upward, so colliders on child
                // objects still count.
                SpineController spineController = go.GetComponentInParent<SpineController>();
                if (spineController != null)
                {
                    spineController.AddDamageMask(pos, 0.2f);
                }
            }
        }
    }
    GameObject ClickSelect()
    {
        Vector2 pos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        // A ray with zero direction and zero length works as a point test, returning the collider
        // at that world point.
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, 0f);
        if(hit)
        {
            return hit.transform.gameObject;
        }
        return null;
    }
}
