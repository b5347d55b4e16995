// Stand-in for the Unity engine (UnityEngine): Debug, GUI, LayerMask, attributes and small enums, written for this project's console Player.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message != null ? message.ToString() : "Null", Environment.StackTrace, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Engine.Log(message != null ? message.ToString() : "Null", Environment.StackTrace, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Engine.Log(message != null ? message.ToString() : "Null", Environment.StackTrace, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Engine.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        // Host hook: what OnGUI drew this frame (cleared before each OnGUI pass; the Player's look lists it).
        public static readonly System.Collections.Generic.List<string> Drawn = new System.Collections.Generic.List<string>();

        static void Draw(string what, Rect r)
        {
            Drawn.Add(what + " at (" + (int)r.x + "," + (int)r.y + " " + (int)r.width + "x" + (int)r.height + ")");
        }

        /// <summary>
        /// Only records the button and always returns false, so no click is ever reported, unlike
        /// Unity, which returns true on the frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            Draw("button \"" + text + "\"", position);
            return false;
        }

        public static string TextArea(Rect position, string text)
        {
            Draw("text area \"" + (text ?? "").Replace("\n", "\\n") + "\"", position);
            return text;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Draw("texture " + (image != null ? image.name : "null"), position);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            DrawTexture(position, image);
        }
    }

    public struct LayerMask
    {
        /// <summary>
        /// An unknown name gives 9 here, unlike Unity, which returns -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                default: return 9;
            }
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum TextAnchor
    {
        UpperCenter = 1,
        LowerCenter = 7
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleAndCrop = 1,
        ScaleToFit = 2
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
