// Stand-in for UnityEngine.MonoBehaviour: the base class of the game's scripts.
using System.Collections;
using StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Which messages it has had: Awake, OnEnable without a later OnDisable, Start.
        internal bool _awoken;
        internal bool _on;
        internal bool _started;

        // A name no method has is logged, as Unity does, and nothing is scheduled.
        public void Invoke(string methodName, float time)
        {
            if (Messages.Find(GetType(), methodName, 0) == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else
                Scheduler.Invoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            Scheduler.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Scheduler.CancelInvoke(this, methodName);
        }

        public bool IsInvoking()
        {
            return Scheduler.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Scheduler.IsInvoking(this, methodName);
        }

        // Runs at once up to its first yield; Unity refuses it on an inactive object.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Scheduler.Start(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Scheduler.Stop(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine._done = true;
        }

        public void StopAllCoroutines()
        {
            Scheduler.Stop(this, null);
        }
    }
}
