// Stand-in for the UnityEngine.UI.Extensions horizontal scroll-snap carousel.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : ScrollSnapBase
    {
        // stand-in: filled in later
        public void GoToScreen(int screenIndex)
        {
        }

        public void AddChild(GameObject go)
        {
        }

        public void RemoveAllChildren(out GameObject[] ChildrenRemoved)
        {
            ChildrenRemoved = new GameObject[0];
        }
    }
}
