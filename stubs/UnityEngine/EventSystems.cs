// Stand-in for UnityEngine.EventSystems: whether the pointer is over UI comes from the host.
using StandIn;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        // stand-in: filled in later
        public static EventSystem current { get; set; }

        public bool IsPointerOverGameObject()
        {
            return EngineHost.PointerOverUI;
        }
    }
}
