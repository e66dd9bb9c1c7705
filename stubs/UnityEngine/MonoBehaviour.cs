// Stand-in for UnityEngine's MonoBehaviour: the base of the game's scripts. The engine finds the
// messages (Awake, Start, Update, OnTriggerEnter...) by name on each script's type, whatever their
// access. Invoke timers and coroutines run in the frame loop on scaled time; coroutines stop when
// the object is deactivated or destroyed, invokes when it is destroyed or they are cancelled.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle bookkeeping used by the engine.
        internal bool awoken;
        internal bool enabledState;
        internal bool started;
        internal bool startQueued;
        internal bool activationQueued;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = Messages.CallForEnumerator(this, methodName);
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no method returning IEnumerator on " + GetType().Name + ".");
                return null;
            }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
