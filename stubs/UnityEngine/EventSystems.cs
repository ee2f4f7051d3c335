// Stand-in for UnityEngine.EventSystems: whether the pointer is over UI comes from the host.
using StandIn;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem _current;

        // Never null: a scene of the game always has one.
        public static EventSystem current
        {
            get { return _current ?? (_current = new EventSystem()); }
            set { _current = value; }
        }

        public bool IsPointerOverGameObject()
        {
            return EngineHost.PointerOverUI;
        }
    }
}
