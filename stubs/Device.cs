// Stand-in for Unity's device side: time, input, screen, log, application, movie player, saved
// preferences and the inspector attributes. Nothing is shown or heard: what is asked is recorded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { A, B, I, R, S, V, X, Z }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public class Gyroscope
    {
        public bool enabled;
    }

    // The host sets the input; keys pressed with PressKey are released at the end of the frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static readonly bool[] mouseButtons = new bool[3];
        public static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static Gyroscope gyro = new Gyroscope();

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetMouseButton(int button) { return mouseButtons[button]; }

        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

        public static void PressKey(KeyCode key) { pressed.Add(key); }

        internal static void EndFrame() { pressed.Clear(); }

        internal static void Reset()
        {
            pressed.Clear();
            Array.Clear(mouseButtons);
            touches.Clear();
            mousePosition = acceleration = Vector3.zero;
            gyro = new Gyroscope();
            SystemInfo.supportsGyroscope = false;
            Screen.width = 1920;
            Screen.height = 1080;
        }
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope;
    }

    public enum ScreenOrientation { Portrait, Landscape }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static ScreenOrientation orientation;
    }

    // Writes to the console and keeps what was logged.
    public static class Debug
    {
        public static readonly List<string> logged = new List<string>();

        public static void Log(object message)
        {
            logged.Add(message.ToString());
            Console.WriteLine(message);
        }

        /// <summary>
        /// LogError goes through Log here, so an error is printed and kept just like a plain
        /// message, with no error level as in Unity.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    public static class Application
    {
        public static string openedURL;
        public static string streamingAssetsPath = Path.Combine(Environment.CurrentDirectory, "StreamingAssets");

        public static void OpenURL(string url) { openedURL = url; }
    }

    public enum FullScreenMovieControlMode { Full, CancelOnInput }

    public static class Handheld
    {
        public static string moviePath;
        public static FullScreenMovieControlMode movieMode;

        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            moviePath = path;
            movieMode = controlMode;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the current run, whereas Unity's PlayerPrefs
        /// keep them on the device between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }

        public static void DeleteAll() { ints.Clear(); }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
