// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        // stand-in: filled in later (OnEnable / OnDisable on change)
        public bool enabled { get; set; } = true;
    }
}
