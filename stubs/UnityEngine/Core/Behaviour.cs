// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
using StandIn;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        // A script gets OnEnable / OnDisable on change, and no Update while disabled.
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (this is MonoBehaviour behaviour)
                    World.Refresh(behaviour);
            }
        }
    }
}
