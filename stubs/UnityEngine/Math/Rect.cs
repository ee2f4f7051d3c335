// Stand-in for UnityEngine.Rect: an axis-aligned rectangle from its bottom-left corner.
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x { get; set; }

        public float y { get; set; }

        public float width { get; set; }

        public float height { get; set; }

        /// <summary>
        /// These are read-only here. In Unity, xMin, xMax, yMin and yMax can also be set, which
        /// moves that edge.
        /// </summary>
        public float xMin
        {
            get { return x; }
        }

        public float xMax
        {
            get { return x + width; }
        }

        public float yMin
        {
            get { return y; }
        }

        public float yMax
        {
            get { return y + height; }
        }

        public Vector2 center
        {
            get { return new Vector2(x + width / 2f, y + height / 2f); }
        }
    }
}
