// Stand-in for the UnityEngine.UI.Extensions horizontal scroll-snap carousel.
using System;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : ScrollSnapBase
    {
        public void GoToScreen(int screenIndex)
        {
            ChangePage(screenIndex);
        }

        // The carousel's arrow buttons call these, wired in the scene.
        public void NextScreen()
        {
            ChangePage(CurrentPage + 1);
        }

        public void PreviousScreen()
        {
            ChangePage(CurrentPage - 1);
        }

        // The callers parent the page themselves before adding it.
        public void AddChild(GameObject go)
        {
            Array.Resize(ref ChildObjects, ChildObjects.Length + 1);
            ChildObjects[ChildObjects.Length - 1] = go;
        }

        public void RemoveAllChildren(out GameObject[] ChildrenRemoved)
        {
            ChildrenRemoved = ChildObjects;
            ChildObjects = new GameObject[0];
        }
    }
}
