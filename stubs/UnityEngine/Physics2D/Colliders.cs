// Stand-in for UnityEngine's 2D colliders: the shapes the 2D physics step tests.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        // The first path.
        public Vector2[] points { get; set; } = new Vector2[0];

        public void SetPath(int index, Vector2[] points)
        {
            if (index == 0)
                this.points = points;
        }
    }

    public sealed class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
    }
}
