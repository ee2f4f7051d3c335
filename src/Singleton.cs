using UnityEngine;

/// <summary>
/// One instance of T for the whole game. Instance returns the first live instance, or creates one
/// on a new GameObject that is kept across scene loads; InstanceCreated answers without creating.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so it counts as gone.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance;
        }
    }

    public static bool InstanceCreated
    {
        get { return _instance != null; }
    }
}
