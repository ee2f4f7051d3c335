// Stand-in for UnityEngine.Physics2D: gravity, the layer collision matrix, overlap and ray queries, and the step the frame loop runs.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        // Shapes this close count as touching, so a body resting on another keeps its contact.
        private const float Skin = 0.01f;
        // No body moves further than this in one sub-step, so fast throws do not pass through.
        private const float MaxMove = 0.1f;
        private const int MaxSubSteps = 10;
        // Slower impacts do not bounce.
        private const float BounceSpeed = 1f;
        private const float Restitution = 0.3f;
        private const float Friction = 0.6f;

        // Per layer, the bits of the layers it does not collide with.
        private static readonly int[] Ignored = new int[32];

        // Every collider of every object, live or not.
        private static List<Collider2D> _colliders;

        private static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            Ignored[layer1] = ignore ? Ignored[layer1] | 1 << layer2 : Ignored[layer1] & ~(1 << layer2);
            Ignored[layer2] = ignore ? Ignored[layer2] | 1 << layer1 : Ignored[layer2] & ~(1 << layer1);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var circle = new Shape2D(point, radius);
            foreach (var shape in Shapes(layerMask))
            {
                if (Shape2D.Contact(circle, shape, out _, out _) >= 0f)
                    return shape.Collider;
            }
            return null;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 ray = direction.normalized * Mathf.Min(distance, 1e6f);
            RaycastHit2D hit = default;
            float nearest = float.PositiveInfinity;
            foreach (var shape in Shapes(layerMask))
            {
                float t = shape.Ray(origin, ray);
                if (t >= 0f && t < nearest)
                {
                    nearest = t;
                    hit = new RaycastHit2D { collider = shape.Collider, point = origin + ray * t };
                }
            }
            return hit;
        }

        // A new collider clears the list, which the queries would otherwise rebuild thousands of
        // times a frame (the bot's aim search).
        internal static void ColliderAdded()
        {
            _colliders = null;
        }

        // The colliders of live active objects on the masked layers; a collider belongs to the
        // nearest body on its object or above it, and one whose body is not simulated is left out.
        private static List<Shape2D> Shapes(int layerMask)
        {
            _colliders = _colliders ?? World.Objects.SelectMany(go => go._components.OfType<Collider2D>()).ToList();
            var shapes = new List<Shape2D>();
            foreach (var collider in _colliders)
            {
                if (!collider || !collider.enabled || !World.IsLive(collider.gameObject) || !collider.gameObject.activeInHierarchy
                    || (layerMask & 1 << collider.gameObject.layer) == 0)
                    continue;
                var body = collider.GetComponentInParent<Rigidbody2D>();
                var shape = body == null || body.simulated ? collider.WorldShape() : null;
                if (shape == null)
                    continue;
                shape.Collider = collider;
                shape.Body = body;
                shapes.Add(shape);
            }
            return shapes;
        }

        public static void Simulate(float step)
        {
            // Parents first, so that writing a parent's position back does not move a child body.
            var bodies = Object.FindObjectsOfType<Rigidbody2D>()
                .Where(b => b.simulated && b.gameObject.activeInHierarchy)
                .OrderBy(b => Depth(b.transform)).ToList();
            foreach (var body in bodies)
                body.Begin(step);
            var shapes = Shapes(~0);
            var pairs = new List<(Shape2D, Shape2D)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    if (Collides(shapes[i], shapes[j]))
                        pairs.Add((shapes[i], shapes[j]));
                }
            }

            float fastest = bodies.Count > 0 ? bodies.Max(b => b.velocity.magnitude) : 0f;
            int subSteps = Mathf.Clamp(Mathf.CeilToInt(fastest * step / MaxMove), 1, MaxSubSteps);
            var touches = new Dictionary<(Collider2D, Collider2D), Collision2D>();
            for (int s = 0; s < subSteps; s++)
            {
                foreach (var body in bodies)
                    body._position += body.velocity * (step / subSteps);
                foreach (var (a, b) in pairs)
                    Touch(a, b, touches);
            }
            foreach (var body in bodies)
                body.End(step);

            // OnCollisionEnter2D once per pair that touches now and did not in the last step.
            foreach (var touch in touches)
            {
                var (a, b) = touch.Key;
                if (_touching.Contains((a, b)) || _touching.Contains((b, a)))
                    continue;
                var hit = touch.Value;
                Send(a, hit);
                Send(b, new Collision2D
                {
                    collider = a,
                    otherCollider = b,
                    rigidbody = a.GetComponentInParent<Rigidbody2D>(),
                    relativeVelocity = -hit.relativeVelocity,
                    contacts = new[] { new ContactPoint2D { point = hit.contacts[0].point, normal = -hit.contacts[0].normal } }
                });
            }
            _touching = new HashSet<(Collider2D, Collider2D)>(touches.Keys);
        }

        private static int Depth(Transform transform)
        {
            return transform.parent == null ? 0 : Depth(transform.parent) + 1;
        }

        // A pair is tested when one side is dynamic, the two belong to different bodies and the
        // layer collision matrix lets their layers meet.
        private static bool Collides(Shape2D a, Shape2D b)
        {
            bool dynamic = a.Body != null && a.Body.Dynamic || b.Body != null && b.Body.Dynamic;
            return dynamic && (a.Body == null || a.Body != b.Body)
                && (Ignored[a.Collider.gameObject.layer] & 1 << b.Collider.gameObject.layer) == 0;
        }

        private static Vector2 Velocity(Rigidbody2D body)
        {
            return body != null ? body.velocity : Vector2.zero;
        }

        // Records the first touch of a pair in this step (as a's collision, before the overlap is
        // resolved), then pushes the dynamic side out, reflects a little of the speed along the
        // normal and brakes the speed along the surface.
        private static void Touch(Shape2D a, Shape2D b, Dictionary<(Collider2D, Collider2D), Collision2D> touches)
        {
            if (!a.Near(b, Skin))
                return;
            float depth = Shape2D.Contact(a, b, out Vector2 normal, out Vector2 point);
            if (depth <= -Skin)
                return;
            Rigidbody2D bodyA = a.Body, bodyB = b.Body;
            if (!touches.ContainsKey((a.Collider, b.Collider)))
            {
                touches[(a.Collider, b.Collider)] = new Collision2D
                {
                    collider = b.Collider,
                    otherCollider = a.Collider,
                    rigidbody = bodyB,
                    relativeVelocity = Velocity(bodyB) - Velocity(bodyA),
                    contacts = new[] { new ContactPoint2D { point = point, normal = normal } }
                };
            }
            foreach (var body in new[] { bodyA, bodyB })
            {
                if (body != null)
                    body._touched = true;
            }
            if (depth <= 0f)
                return;

            float inverseA = bodyA != null && bodyA.Dynamic ? 1f / bodyA.mass : 0f;
            float inverseB = bodyB != null && bodyB.Dynamic ? 1f / bodyB.mass : 0f;
            float inverse = inverseA + inverseB;
            Vector2 relative = Velocity(bodyA) - Velocity(bodyB);
            float normalSpeed = Shape2D.Dot(relative, normal);
            Vector2 impulse = Vector2.zero;
            if (normalSpeed < 0f)
            {
                float push = -(1f + (normalSpeed < -BounceSpeed ? Restitution : 0f)) * normalSpeed / inverse;
                Vector2 slide = relative - normal * normalSpeed;
                float brake = Mathf.Min(slide.magnitude / inverse, Friction * push);
                impulse = normal * push - slide.normalized * brake;
            }
            if (inverseA > 0f)
            {
                bodyA._position += normal * (depth * inverseA / inverse);
                bodyA._velocity += impulse * inverseA;
            }
            if (inverseB > 0f)
            {
                bodyB._position -= normal * (depth * inverseB / inverse);
                bodyB._velocity -= impulse * inverseB;
            }
        }

        // To the scripts on the receiving collider's object and on its body's object.
        private static void Send(Collider2D own, Collision2D collision)
        {
            var body = own.GetComponentInParent<Rigidbody2D>();
            own.gameObject.SendMessage("OnCollisionEnter2D", collision, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != own.gameObject)
                body.gameObject.SendMessage("OnCollisionEnter2D", collision, SendMessageOptions.DontRequireReceiver);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public Vector2 point { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }
}
