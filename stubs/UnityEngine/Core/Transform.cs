// Stand-in for UnityEngine.Transform: position, scale and the parent/child hierarchy.
using System.Collections;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        // stand-in: filled in later
        public Transform parent
        {
            get { return null; }
            set { SetParent(value); }
        }

        public Vector3 position { get; set; }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 lossyScale
        {
            get { return localScale; }
        }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public int childCount
        {
            get { return 0; }
        }

        public Transform GetChild(int index)
        {
            return null;
        }

        public Transform Find(string n)
        {
            return null;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
        }

        public IEnumerator GetEnumerator()
        {
            yield break;
        }
    }
}
