// Stand-in for UnityEngine.MonoBehaviour: the base class of the game's scripts.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // stand-in: filled in later
        public void Invoke(string methodName, float time)
        {
        }

        public void CancelInvoke()
        {
        }

        public void CancelInvoke(string methodName)
        {
        }

        public bool IsInvoking()
        {
            return false;
        }

        public bool IsInvoking(string methodName)
        {
            return false;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return null;
        }

        public void StopCoroutine(IEnumerator routine)
        {
        }

        public void StopCoroutine(Coroutine routine)
        {
        }

        public void StopAllCoroutines()
        {
        }
    }
}
