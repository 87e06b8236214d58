// Stand-in for the engine's static services: Time (simulated), Input (set by the host each frame),
// Screen (fixed size), Application (scene loads, URLs), Debug (event log) and Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds static time, input, screen and log services that the host drives; smoothDeltaTime is
    /// plain deltaTime and fixedDeltaTime a fixed 0.02 with no setter, where Unity smooths the
    /// first and lets scripts change the second.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float smoothDeltaTime
        {
            get { return deltaTime; }
        }
        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Values run from zero here, not Unity's character-code values (Space is 32 there), so casts
    /// to int differ.
    /// </summary>
    public enum KeyCode
    {
        None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
        Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
        Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static float? touchX;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>True on the first frame of a hold.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>"Horizontal" from the left and right arrows, "Vertical" from down and up.</summary>
        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal":
                    return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
                case "Vertical":
                    return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
                default:
                    throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }

        public static int touchCount
        {
            get { return touchX.HasValue ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (!touchX.HasValue || index != 0)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return new Touch { position = new Vector2(touchX.Value, Screen.height / 2f) };
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1280 by 720; Unity reports the real screen.
        /// </summary>
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Host.RequestScene(name);
        }

        /// <summary>
        /// Only logs; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.Log("url opened: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log("debug: " + message);
        }

        public static void LogWarning(object message)
        {
            Host.Log("warning: " + message);
        }

        public static void LogError(object message)
        {
            Host.Log("error: " + message);
        }
    }

    public static class Resources
    {
        /// <summary>The object registered under the path, the same one each call, or null.</summary>
        public static Object Load(string path)
        {
            return Host.LoadResource(path);
        }
    }
}
