// Stand-in for the Unity engine (UnityEngine): AudioSource (silent, simulated clip length), written for this project's console Player.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop;
        /// <summary>
        /// No sound plays; isPlaying only times this field, where Unity uses the assigned
        /// AudioClip's length.
        /// </summary>
        public float clipLength = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] bool paused;
        [NonSerialized] double startTime;
        [NonSerialized] double pausedAt;

        public bool isPlaying
        {
            get { return playing && (loop || Time.rt - startTime < clipLength); }
        }

        public void Play()
        {
            if (paused)
            {
                startTime = Time.rt - (pausedAt - startTime);
                paused = false;
            }
            else
            {
                startTime = Time.rt;
            }
            playing = true;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                paused = true;
                pausedAt = Time.rt;
            }
            playing = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        internal override void EngineDisable()
        {
            Stop();
        }
    }
}
