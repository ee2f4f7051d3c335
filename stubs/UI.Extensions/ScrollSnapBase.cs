// Stand-in for the UnityEngine.UI.Extensions scroll-snap base: pages of child objects, one shown at a time.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class ScrollSnapBase : MonoBehaviour
    {
        public GameObject[] ChildObjects = new GameObject[0];

        public int StartingScreen;

        // Raised with the new page; the host wires it as the editor would.
        public PageChangedEvent OnPageChanged = new PageChangedEvent();

        [Serializable]
        public class PageChangedEvent : UnityEvent<int>
        {
        }

        // stand-in: filled in later
        public int CurrentPage
        {
            get { return 0; }
        }

        // The page position, continuous while the carousel moves.
        public float ScrollPosition
        {
            get { return CurrentPage; }
        }

        public void ChangePage(int page)
        {
        }
    }
}
