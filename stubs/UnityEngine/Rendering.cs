// Stand-in for UnityEngine's rendering types (camera, canvas, renderers, meshes, particles, gizmos): they hold their values and draw nothing.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        // The first enabled camera of the live objects.
        public static Camera main
        {
            // Unlike Unity, which also requires the MainCamera tag, any enabled camera on a live
            // object counts here.
            get { return World.Found<Camera>().FirstOrDefault(c => c._enabled); }
        }

        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// Fixed once from the screen size when the camera is made; Unity's aspect follows the
        /// screen until a script sets it.
        /// </summary>
        public float aspect { get; set; } = (float)Screen.width / Screen.height;

        // Orthographic: the screen spans 2 * orthographicSize in height around the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            return new Vector3(
                center.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                center.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
                center.z + position.z);
        }
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }

        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }

    public sealed class Mesh : Object
    {
        public int subMeshCount { get; set; } = 1;

        public void Clear()
        {
        }

        public void SetVertices(List<Vector3> inVertices)
        {
        }

        public void SetUVs(int channel, List<Vector2> uvs)
        {
        }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
        }

        public void RecalculateNormals()
        {
        }

        public void RecalculateBounds()
        {
        }
    }

    public sealed class ParticleSystem : Component
    {
        public ShapeModule shape
        {
            // A new module on each read, so values set on it are lost; Unity's module writes
            // through to the particle system.
            get { return new ShapeModule(); }
        }

        public void Play()
        {
        }

        public struct ShapeModule
        {
            public bool enabled { get; set; }

            public MeshRenderer meshRenderer { get; set; }
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
