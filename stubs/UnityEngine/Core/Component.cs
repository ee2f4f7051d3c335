// Stand-in for UnityEngine.Component: anything attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        // stand-in: filled in later
        public GameObject gameObject
        {
            get { return null; }
        }

        public Transform transform
        {
            get { return null; }
        }

        public T GetComponent<T>()
        {
            return default;
        }

        public T[] GetComponents<T>()
        {
            return new T[0];
        }

        public T GetComponentInChildren<T>()
        {
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return new T[0];
        }

        public T GetComponentInParent<T>()
        {
            return default;
        }
    }
}
