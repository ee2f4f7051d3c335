// Stand-in for the UnityEngine.UI.Extensions menu system: screens opened from MenuManager's prefabs, on a stack.

namespace UnityEngine.UI.Extensions
{
    public abstract class Menu : MonoBehaviour
    {
        // Called on the top menu when the back key is pressed.
        public abstract void OnBackPressed();

        public Canvas GetCanvas()
        {
            return GetComponent<Canvas>();
        }
    }

    public abstract class Menu<T> : Menu where T : Menu<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T)this;
        }

        protected virtual void OnDestroy()
        {
            Instance = null;
        }

        // Opens the menu of class T on top, from MenuManager's prefab unless it exists already.
        protected static void Open()
        {
            if (Instance == null)
            {
                // Set here too: a subclass may hide Awake.
                Instance = (T)MenuManager.Instance.CreateMenu(typeof(T).Name);
            }
            MenuManager.Instance.OpenMenu(Instance);
        }

        protected static void Close()
        {
            MenuManager.Instance.CloseMenu(Instance);
        }

        public override void OnBackPressed()
        {
            Close();
        }
    }

    public abstract class SimpleMenu<T> : Menu<T> where T : SimpleMenu<T>
    {
        public static void Show()
        {
            Open();
        }
    }
}
