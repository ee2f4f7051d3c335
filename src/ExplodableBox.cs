/*
 * Breaks the box apart when it is struck faster than MinVelocity, passing a fifth of the impact
 * speed to explode: speed 20 gives 4.
 */
using UnityEngine;

public class ExplodableBox : MonoBehaviour
{
    public float MinVelocity = 10.0f;

    #region Mono
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.relativeVelocity.magnitude > MinVelocity)
        {
            GetComponent<Explodable>().explode(coll.relativeVelocity.magnitude / 5.0f);
        }
    }
    #endregion
}
