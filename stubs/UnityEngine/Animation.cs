// Stand-in for UnityEngine.Animator: parameters are recorded; clip events come from EngineHost.AddAnimationEvent.
namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        // stand-in: filled in later
        public void SetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
        }
    }
}
