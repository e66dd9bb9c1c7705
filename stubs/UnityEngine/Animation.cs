// Stand-in for UnityEngine's legacy Animation (nothing moves): Play records the clip name in
// `played` for the host to show, and the clip counts as playing until Stop or the next Play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public readonly List<string> played = new List<string>();
        private string current;

        public bool Play(string animation)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return false;
            }
            played.Add(animation);
            current = animation;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return current != null && current == name && enabled && gameObject.activeInHierarchy;
        }

        public void Stop()
        {
            current = null;
        }
    }
}
