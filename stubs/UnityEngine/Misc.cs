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

        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogWarning(object message)
        {
            Engine.Log(message != null ? message.ToString() : "Null", Environment.StackTrace, LogType.Warning);
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Engine.Log(message != null ? message.ToString() : "Null", Environment.StackTrace, LogType.Error);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            Engine.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static bool isDebugBuild
        {
            get { return false; }
        }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        // Host hook: what OnGUI drew this frame (cleared before each OnGUI pass; the Player's look lists it).
        public static readonly System.Collections.Generic.List<string> Drawn = new System.Collections.Generic.List<string>();

        static void Draw(string what, Rect r)
        {
            Drawn.Add(what + " at (" + (int)r.x + "," + (int)r.y + " " + (int)r.width + "x" + (int)r.height + ")");
        }

        public static bool Button(Rect position, string text)
        {
            Draw("button \"" + text + "\"", position);
            return false;
        }

        public static bool Button(Rect position, Texture image)
        {
            return false;
        }

        public static void Label(Rect position, string text)
        {
        }

        public static void Box(Rect position, string text)
        {
        }

        public static string TextArea(Rect position, string text)
        {
            Draw("text area \"" + (text ?? "").Replace("\n", "\\n") + "\"", position);
            return text;
        }

        public static string TextField(Rect position, string text)
        {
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

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            DrawTexture(position, image);
        }
    }

    public struct LayerMask
    {
        public int value;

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

        public static string LayerToName(int layer)
        {
            return layer == 0 ? "Default" : layer == 9 ? "Maximize_Tips" : "";
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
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
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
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

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
