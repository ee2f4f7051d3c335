// Stand-in for UnityEngine.GameObject: an object in a scene, holding a Transform and components.
namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
        }

        // stand-in: filled in later
        public Transform transform
        {
            get { return null; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return false; }
        }

        public bool activeInHierarchy
        {
            get { return false; }
        }

        public void SetActive(bool value)
        {
        }

        public T AddComponent<T>() where T : Component
        {
            return default;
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

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
        }

        public static GameObject Find(string name)
        {
            return null;
        }
    }
}
