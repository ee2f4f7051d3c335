// Stand-in for UnityEngine.Rigidbody2D: a body moved by the 2D physics step.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        // A body whose speed stays below SleepSpeed this long while it touches something sleeps.
        private const float SleepSpeed = 0.1f;
        private const float SleepTime = 0.5f;

        // Contacts change it without waking the body: a kick above the sleep speed does that at the end of the step.
        internal Vector2 _velocity;
        private Vector2 _force;
        private float _stillTime;

        // Where the body is during a step, and where it began it (the same between steps).
        internal Vector2 _position;
        internal Vector2 _start;
        internal bool _touched;

        public bool isKinematic { get; set; }

        public bool simulated { get; set; } = true;

        public float mass { get; set; } = 1f;

        public Vector2 velocity
        {
            get { return _velocity; }
            set
            {
                _velocity = value;
                _stillTime = 0f;
            }
        }

        // Stored only: rotation is not simulated.
        public float angularVelocity { get; set; }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public Vector2 centerOfMass { get; set; }

        // Rotation is not simulated, so the local centre of mass is only moved.
        public Vector2 worldCenterOfMass
        {
            get { return position + centerOfMass; }
        }

        internal bool Dynamic
        {
            get { return !isKinematic; }
        }

        internal bool Asleep
        {
            get { return Dynamic && _stillTime >= SleepTime; }
        }

        // Kinematic bodies ignore forces, as in Unity.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (!Dynamic)
                return;
            if (mode == ForceMode2D.Impulse)
                velocity = _velocity + force / mass;
            else
            {
                _force += force;
                _stillTime = 0f;
            }
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(force, mode);
            Vector2 arm = position - (this.position + centerOfMass);
            AddTorque(arm.x * force.y - arm.y * force.x, mode);
        }

        // The inertia is taken as the mass: the spin is only stored.
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (Dynamic)
                angularVelocity += torque / mass * Mathf.Rad2Deg * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }

        // Before a step: gravity and the forces added since the last one.
        internal void Begin(float step)
        {
            _start = _position = transform.position;
            _touched = false;
            if (Dynamic && !Asleep)
                _velocity += (Physics2D.gravity + _force / mass) * step;
            _force = Vector2.zero;
        }

        // After a step: the new position goes to the Transform; a still body in contact sleeps.
        internal void End(float step)
        {
            if (Dynamic || _position != _start)
                position = _position;
            _start = _position;
            if (!Dynamic)
                return;
            _stillTime = _touched && _velocity.magnitude < SleepSpeed ? _stillTime + step : 0f;
            if (Asleep)
                _velocity = Vector2.zero;
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }
}
