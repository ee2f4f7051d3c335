// Stand-in for UnityEngine's 2D colliders: the shapes the 2D physics step tests.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Collider2D()
        {
            Physics2D.ColliderAdded();
        }

        public Vector2 offset { get; set; }

        // The outline in world space from the Transform's position and lossyScale; null for none.
        internal Shape2D WorldShape()
        {
            // The Transform's rotation is never applied, so a rotated box or polygon keeps its
            // unrotated outline. In Unity, colliders turn with their Transform.
            Vector2 position = transform.position, scale = transform.lossyScale;
            return WorldShape(position + Scaled(offset, scale), scale);
        }

        internal virtual Shape2D WorldShape(Vector2 center, Vector2 scale)
        {
            return null;
        }

        internal static Vector2 Scaled(Vector2 v, Vector2 scale)
        {
            return new Vector2(v.x * scale.x, v.y * scale.y);
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Shape2D WorldShape(Vector2 center, Vector2 scale)
        {
            return new Shape2D(center, radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)));
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override Shape2D WorldShape(Vector2 center, Vector2 scale)
        {
            Vector2 h = Scaled(size, scale) / 2f;
            return new Shape2D(new[] { center - h, center + new Vector2(h.x, -h.y), center + h, center + new Vector2(-h.x, h.y) });
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        // The first path.
        public Vector2[] points { get; set; } = new Vector2[0];

        public void SetPath(int index, Vector2[] points)
        {
            // Only path 0 is stored and any other index is ignored. Unity's PolygonCollider2D
            // keeps a separate point list for each path.
            if (index == 0)
                this.points = points;
        }

        internal override Shape2D WorldShape(Vector2 center, Vector2 scale)
        {
            if (points.Length < 3)
                return null;
            var world = new Vector2[points.Length];
            for (int i = 0; i < world.Length; i++)
                world[i] = center + Scaled(points[i], scale);
            return new Shape2D(world);
        }
    }

    // Not simulated: nothing in the game gives one a shape.
    public sealed class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
    }
}
