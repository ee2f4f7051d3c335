// Stand-in for the UnityEngine.UI.Extensions MenuManager: holds the menu prefabs and the stack of open menus.
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
    public class MenuManager : MonoBehaviour
    {
        // Host side: the menu prefabs, found by their class when a menu opens.
        public List<Menu> MenuPrefabs = new List<Menu>();
    }
}
