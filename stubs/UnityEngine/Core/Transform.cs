// Stand-in for UnityEngine.Transform: position, scale and the parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        internal Transform Root
        {
            get { return _parent is null ? this : _parent.Root; }
        }

        // No rotation: the parent's position plus its lossy scale times the local position.
        public Vector3 position
        {
            get { return _parent is null ? localPosition : _parent.position + Scale(_parent.lossyScale, localPosition); }
            set { localPosition = _parent is null ? value : Unscale(value - _parent.position, _parent.lossyScale); }
        }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// Rotation is ignored here too: the result is just the product of the local scales up the
        /// chain, while Unity's lossyScale can change when a parent with non-uniform scale is
        /// rotated.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return _parent is null ? localScale : Scale(_parent.lossyScale, localScale); }
        }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        // A path of child names, inactive children included.
        public Transform Find(string n)
        {
            Transform found = this;
            foreach (string name in n.Split('/'))
            {
                found = found._children.Find(child => child.name == name);
                if (found == null)
                    return null;
            }
            return found;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, _parent))
                return;
            Vector3 world = position;
            Vector3 lossy = lossyScale;
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                localScale = parent == null ? lossy : Unscale(lossy, parent.lossyScale);
            }
            World.RefreshTree(gameObject);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = Quaternion.Multiply(rotation, Quaternion.Euler(xAngle, yAngle, zAngle));
        }

        // Over a copy, so that children may move while a loop runs.
        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }

        private static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        private static Vector3 Unscale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }
    }
}
