// Stand-in for the Unity engine (UnityEngine): Input (state set by the host) and KeyCode, written for this project's console Player.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Vector3 mouse;
        static bool mouseLive;
        static bool mouseDownPending, mouseUpPending, mouseDownEdge, mouseUpEdge;
        static readonly HashSet<KeyCode> keysLive = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> downPending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> upPending = new HashSet<KeyCode>();
        static HashSet<KeyCode> downEdge = new HashSet<KeyCode>();
        static HashSet<KeyCode> upEdge = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; }

        public static void SetMouse(Vector3 screenPos, bool down)
        {
            mouse = new Vector3(screenPos.x, screenPos.y, 0f);
            if (down && !mouseLive)
            {
                mouseDownPending = true;
            }
            if (!down && mouseLive)
            {
                mouseUpPending = true;
            }
            mouseLive = down;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down && !keysLive.Contains(key))
            {
                keysLive.Add(key);
                downPending.Add(key);
            }
            else if (!down && keysLive.Contains(key))
            {
                keysLive.Remove(key);
                upPending.Add(key);
            }
        }

        internal static void BeginFrame()
        {
            mouseDownEdge = mouseDownPending;
            mouseUpEdge = mouseUpPending;
            mouseDownPending = false;
            mouseUpPending = false;
            downEdge = new HashSet<KeyCode>(downPending);
            upEdge = new HashSet<KeyCode>(upPending);
            downPending.Clear();
            upPending.Clear();
        }

        internal static void ResetState()
        {
            mouse = Vector3.zero;
            mouseLive = mouseDownPending = mouseUpPending = mouseDownEdge = mouseUpEdge = false;
            keysLive.Clear();
            downPending.Clear();
            upPending.Clear();
            downEdge.Clear();
            upEdge.Clear();
        }

        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// The held mouse button counts as one touch here, unlike Unity, whose touchCount counts
        /// only real touches and stays 0 for a mouse.
        /// </summary>
        public static int touchCount { get { return mouseLive ? 1 : 0; } }

        /// <summary>
        /// Only button 0 is tracked, so any other button gives false here, unlike Unity, which also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseLive; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDownEdge; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUpEdge; }

        public static bool GetKey(KeyCode key) { return keysLive.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return downEdge.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return upEdge.Contains(key); }
        /// <summary>
        /// An unknown name maps to KeyCode.None and so gives false, unlike Unity, which throws an
        /// ArgumentException for an unknown key name.
        /// </summary>
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

        static KeyCode KeyFromName(string name)
        {
            switch ((name ?? "").ToLowerInvariant())
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "escape": return KeyCode.Escape;
                case "space": return KeyCode.Space;
                case "return": case "enter": return KeyCode.Return;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
            }
            if (name != null && name.Length == 1)
            {
                char c = char.ToLowerInvariant(name[0]);
                if (c >= 'a' && c <= 'z')
                {
                    return (KeyCode)((int)KeyCode.A + (c - 'a'));
                }
                if (c >= '0' && c <= '9')
                {
                    return (KeyCode)((int)KeyCode.Alpha0 + (c - '0'));
                }
            }
            return KeyCode.None;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        A = 97,
        P = 112,
        Q = 113,
        Z = 122,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }
}
