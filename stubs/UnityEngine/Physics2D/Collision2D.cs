// Stand-in for UnityEngine.Collision2D and ContactPoint2D: what OnCollisionEnter2D receives.
namespace UnityEngine
{
    public class Collision2D
    {
        // The other object's collider.
        public Collider2D collider { get; internal set; }

        // This object's own collider.
        public Collider2D otherCollider { get; internal set; }

        // The other collider's body; null for a static one.
        public Rigidbody2D rigidbody { get; internal set; }

        // As in Unity: the other body's object, else the other collider's.
        public GameObject gameObject
        {
            get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; }
        }

        public Transform transform
        {
            get { return gameObject != null ? gameObject.transform : null; }
        }

        public Vector2 relativeVelocity { get; internal set; }

        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }

        public Vector2 normal { get; internal set; }
    }
}
