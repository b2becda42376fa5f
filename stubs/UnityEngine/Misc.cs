// Stand-in for the game engine (UnityEngine): time, input, cursor, screen, log and the attributes
// the scripts carry. Not the engine; a plain replacement so that the game's scripts run here.
using System;

namespace UnityEngine
{
    /// <summary>Game time: every frame is 0.02 s.</summary>
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { W, A, S, D, Q, E, Space, LeftShift, LeftControl, Escape, F1, F2, Mouse0, Mouse1 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.Key(key);
        /// <summary>True in the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => Host.KeyDown(key);
        public static bool GetMouseButton(int button) => Host.Key(button == 0 ? KeyCode.Mouse0 : KeyCode.Mouse1);
        public static float GetAxis(string axisName) => Host.Axis(axisName);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        public static void Quit() => Host.QuitAsked = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        internal static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
