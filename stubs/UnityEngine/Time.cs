// Stand-in for the Unity engine (UnityEngine): Time (simulated clock), written for this project's console Player.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double t;
        internal static double rt;
        static float dt;
        static float scale = 1f;
        static int frames;

        public static float time { get { return (float)t; } }
        public static float deltaTime { get { return dt; } }
        public static float realtimeSinceStartup { get { return (float)rt; } }
        public static int frameCount { get { return frames; } }

        public static float timeScale
        {
            get { return scale; }
            set
            {
                // Only negative values are refused here; Unity also rejects values above 100,
                // which this stub keeps.
                if (value < 0f)
                {
                    Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
                    return;
                }
                scale = value;
            }
        }

        internal static void Advance(float step)
        {
            frames++;
            dt = step * scale;
            t += dt;
            rt += step;
        }

        internal static void ResetClock()
        {
            t = 0;
            rt = 0;
            dt = 0f;
            scale = 1f;
            frames = 0;
        }
    }
}
