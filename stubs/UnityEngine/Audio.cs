// Stand-in for UnityEngine's AudioSource (no sound is made): it records the name of every clip it
// plays in `played` for the host to show. isPlaying follows the clip's length in unscaled time (a
// looping clip plays until Stop); a source on an inactive object or disabled does not play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public readonly List<string> played = new List<string>();
        private bool playing;
        private double playStart;
        private double oneShotsEnd = -1;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!enabled || gameObject == null || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                double now = Engine.unscaledTime;
                bool main = playing && clip != null && (loop || now < playStart + clip.length);
                return main || now < oneShotsEnd;
            }
        }

        public void Play()
        {
            if (!CanPlay() || clip == null)
            {
                return;
            }
            played.Add(clip.name);
            playing = true;
            playStart = Engine.unscaledTime;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!CanPlay() || clip == null)
            {
                return;
            }
            played.Add(clip.name);
            double end = Engine.unscaledTime + clip.length;
            if (end > oneShotsEnd)
            {
                oneShotsEnd = end;
            }
        }

        public void Stop()
        {
            playing = false;
            oneShotsEnd = -1;
        }

        private bool CanPlay()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return false;
            }
            return true;
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            AudioSource other = (AudioSource)source;
            clip = other.clip;
            loop = other.loop;
        }
    }
}
