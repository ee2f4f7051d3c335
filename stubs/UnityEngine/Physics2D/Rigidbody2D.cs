// Stand-in for UnityEngine.Rigidbody2D: a body moved by the 2D physics step.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }

        public bool simulated { get; set; } = true;

        public float mass { get; set; } = 1f;

        public Vector2 velocity { get; set; }

        public float angularVelocity { get; set; }

        public Vector2 position { get; set; }

        public Vector2 centerOfMass { get; set; }

        // stand-in: filled in later
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }
}
