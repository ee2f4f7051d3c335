// Stand-in for the UnityEngine.UI.Extensions MenuManager: holds the menu prefabs and the stack of open menus.
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
    public class MenuManager : MonoBehaviour
    {
        // Host side: the menu prefabs, found by their class when a menu opens; the first one is
        // opened when the manager awakes.
        public List<Menu> MenuPrefabs = new List<Menu>();

        // The open menus, the top one last; only the top one is active.
        private readonly List<Menu> _menuStack = new List<Menu>();

        internal static MenuManager Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
            if (MenuPrefabs.Count > 0)
            {
                OpenMenu(CreateMenu(MenuPrefabs[0].GetType().Name));
            }
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && _menuStack.Count > 0)
            {
                _menuStack[_menuStack.Count - 1].OnBackPressed();
            }
        }

        internal Menu CreateMenu(string className)
        {
            Menu menu = Instantiate(MenuPrefabs.Find(prefab => prefab.GetType().Name == className));
            menu.transform.SetParent(transform, false);
            return menu;
        }

        // Puts the menu on top and hides the one it covers.
        internal void OpenMenu(Menu menu)
        {
            if (_menuStack.Count > 0 && _menuStack[_menuStack.Count - 1] != menu)
            {
                _menuStack[_menuStack.Count - 1].gameObject.SetActive(false);
            }
            _menuStack.Remove(menu);
            _menuStack.Add(menu);
            menu.gameObject.SetActive(true);
        }

        // Destroys the menu and shows the one that is on top now.
        internal void CloseMenu(Menu menu)
        {
            _menuStack.Remove(menu);
            Destroy(menu.gameObject);
            if (_menuStack.Count > 0)
            {
                _menuStack[_menuStack.Count - 1].gameObject.SetActive(true);
            }
        }
    }
}
