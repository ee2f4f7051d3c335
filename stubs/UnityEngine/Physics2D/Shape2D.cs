// Stand-in for the shapes inside Unity's 2D physics: a collider's outline in world space (rotation left out) and the tests on it.
using System;

namespace UnityEngine
{
    internal sealed class Shape2D
    {
        public Collider2D Collider;

        // Null for a static collider.
        public Rigidbody2D Body;

        // How far the body has moved in the current step (zero between steps): added to every point.
        public Vector2 Shift
        {
            get { return Body != null ? Body._position - Body._start : Vector2.zero; }
        }

        // A circle has no points.
        public readonly Vector2 Center;
        public readonly float Radius;
        public readonly Vector2[] Points;

        // Bounds, without the shift.
        private readonly Vector2 _min;
        private readonly Vector2 _max;

        public Shape2D(Vector2 center, float radius)
        {
            Center = center;
            Radius = radius;
            _min = center - new Vector2(radius, radius);
            _max = center + new Vector2(radius, radius);
        }

        public Shape2D(Vector2[] points)
        {
            Points = points;
            _min = _max = points[0];
            foreach (var p in points)
            {
                _min = new Vector2(Math.Min(_min.x, p.x), Math.Min(_min.y, p.y));
                _max = new Vector2(Math.Max(_max.x, p.x), Math.Max(_max.y, p.y));
            }
        }

        public static float Dot(Vector2 a, Vector2 b)
        {
            return a.x * b.x + a.y * b.y;
        }

        private static float Cross(Vector2 a, Vector2 b)
        {
            return a.x * b.y - a.y * b.x;
        }

        // The bounds of both, widened by margin, overlap.
        public bool Near(Shape2D other, float margin)
        {
            Vector2 min = _min + Shift, max = _max + Shift, otherMin = other._min + other.Shift, otherMax = other._max + other.Shift;
            return min.x <= otherMax.x + margin && otherMin.x <= max.x + margin && min.y <= otherMax.y + margin && otherMin.y <= max.y + margin;
        }

        // How deep a overlaps b (negative: the gap between them). The normal points from b to a,
        // the way a is pushed out; the point lies on b's outline.
        public static float Contact(Shape2D a, Shape2D b, out Vector2 normal, out Vector2 point)
        {
            if (a.Points == null)
                return b.CircleDepth(a.Center + a.Shift, a.Radius, out normal, out point);
            if (b.Points == null)
            {
                float depth = a.CircleDepth(b.Center + b.Shift, b.Radius, out normal, out point);
                normal = -normal;
                return depth;
            }
            // Two polygons: the deepest corner of either one inside the other.
            float best = float.NegativeInfinity;
            normal = point = Vector2.zero;
            foreach (var p in a.Points)
            {
                float depth = b.CircleDepth(p + a.Shift, 0f, out Vector2 n, out Vector2 q);
                if (depth > best)
                {
                    best = depth;
                    normal = n;
                    point = q;
                }
            }
            foreach (var p in b.Points)
            {
                float depth = a.CircleDepth(p + b.Shift, 0f, out Vector2 n, out _);
                if (depth > best)
                {
                    best = depth;
                    normal = -n;
                    point = p + b.Shift;
                }
            }
            return best;
        }

        // How deep a circle (a point when radius is 0) overlaps this shape; the normal points out
        // of this shape towards the circle.
        private float CircleDepth(Vector2 center, float radius, out Vector2 normal, out Vector2 point)
        {
            if (Points == null)
            {
                Vector2 d = center - (Center + Shift);
                float distance = d.magnitude;
                normal = distance > 1e-6f ? d / distance : new Vector2(0f, 1f);
                point = Center + Shift + normal * Radius;
                return radius + Radius - distance;
            }
            bool inside = Nearest(center, out point);
            Vector2 away = center - point;
            float gap = away.magnitude;
            normal = gap > 1e-6f ? away / gap * (inside ? -1f : 1f) : new Vector2(0f, 1f);
            return radius + (inside ? gap : -gap);
        }

        // The nearest point of the outline, and whether p lies inside the polygon (even-odd rule).
        private bool Nearest(Vector2 p, out Vector2 nearest)
        {
            bool inside = false;
            float best = float.PositiveInfinity;
            nearest = p;
            for (int i = 0, j = Points.Length - 1; i < Points.Length; j = i++)
            {
                Vector2 a = Points[j] + Shift, b = Points[i] + Shift, edge = b - a;
                if ((a.y > p.y) != (b.y > p.y) && p.x < a.x + edge.x * (p.y - a.y) / edge.y)
                    inside = !inside;
                float t = Mathf.Clamp01(Dot(p - a, edge) / Math.Max(Dot(edge, edge), 1e-12f));
                Vector2 q = a + edge * t;
                if ((p - q).sqrMagnitude < best)
                {
                    best = (p - q).sqrMagnitude;
                    nearest = q;
                }
            }
            return inside;
        }

        // Where along the segment from origin to origin + ray it first meets this shape, as a
        // fraction 0..1 (0 when it starts inside); -1 when it misses.
        public float Ray(Vector2 origin, Vector2 ray)
        {
            if (Points == null)
            {
                Vector2 f = origin - (Center + Shift);
                float c = Dot(f, f) - Radius * Radius, a = Dot(ray, ray), b = Dot(f, ray);
                if (c <= 0f)
                    return 0f;
                float disc = b * b - a * c;
                float t = a > 0f && disc >= 0f ? (-b - (float)Math.Sqrt(disc)) / a : -1f;
                return t >= 0f && t <= 1f ? t : -1f;
            }
            if (Nearest(origin, out _))
                return 0f;
            float first = -1f;
            for (int i = 0, j = Points.Length - 1; i < Points.Length; j = i++)
            {
                Vector2 a = Points[j] + Shift, edge = Points[i] + Shift - a;
                float den = Cross(ray, edge);
                if (den == 0f)
                    continue;
                float t = Cross(a - origin, edge) / den, u = Cross(a - origin, ray) / den;
                if (t >= 0f && t <= 1f && u >= 0f && u <= 1f && (first < 0f || t < first))
                    first = t;
            }
            return first;
        }
    }
}
