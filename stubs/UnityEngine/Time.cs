// Stand-in for the Unity engine (UnityEngine): Time (simulated clock), written for this project's console Player.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double t;
        internal static double rt;
        static float dt;
        static float udt;
        static float scale = 1f;
        static int frames;

        public static float time { get { return (float)t; } }
        public static float deltaTime { get { return dt; } }
        public static float smoothDeltaTime { get { return dt; } }
        public static float unscaledTime { get { return (float)rt; } }
        public static float unscaledDeltaTime { get { return udt; } }
        public static float realtimeSinceStartup { get { return (float)rt; } }
        public static float timeSinceLevelLoad { get { return (float)(t - Engine.levelLoadTime); } }
        public static int frameCount { get { return frames; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float timeScale
        {
            get { return scale; }
            set
            {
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
            udt = step;
            dt = step * scale;
            t += dt;
            rt += step;
        }

        internal static void ResetClock()
        {
            t = 0;
            rt = 0;
            dt = 0f;
            udt = 0f;
            scale = 1f;
            frames = 0;
        }
    }
}
