// Stand-in for the UnityEngine.UI.Extensions scroll-snap base: pages of child objects, one shown at a time.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class ScrollSnapBase : MonoBehaviour
    {
        // The pages, in order.
        public GameObject[] ChildObjects = new GameObject[0];

        public int StartingScreen;

        // Raised with the new page; the host wires it as the editor would.
        public PageChangedEvent OnPageChanged = new PageChangedEvent();

        private int _currentPage;

        [Serializable]
        public class PageChangedEvent : UnityEvent<int>
        {
        }

        public int CurrentPage
        {
            get { return _currentPage; }
        }

        // The page position, continuous while the carousel moves; it snaps at once here.
        public float ScrollPosition
        {
            get { return _currentPage; }
        }

        private void Start()
        {
            _currentPage = StartingScreen;
        }

        // Moves to the page at that index; a page that does not exist is ignored.
        public void ChangePage(int page)
        {
            if (page < 0 || page >= ChildObjects.Length)
                return;
            _currentPage = page;
            OnPageChanged.Invoke(page);
        }
    }
}
