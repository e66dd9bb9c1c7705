// Stand-ins for the things a Unity coroutine can yield: YieldInstruction, Coroutine (a running
// routine another can wait for), WaitForSeconds (scaled time, so nothing passes while
// Time.timeScale is 0), WaitForEndOfFrame, and AsyncOperation (a scene load in progress).
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitingOn;
        internal Coroutine child;
        internal int yieldFrame;
        internal bool yieldedAtEndOfFrame;
        internal double resumeTime;
        internal bool done;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;

        internal AsyncOperation()
        {
        }

        public bool isDone { get; internal set; }

        // 0.9 once loaded and held by allowSceneActivation = false; 1 when done.
        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }
}
