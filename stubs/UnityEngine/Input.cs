// Stand-in for UnityEngine's Input, Time and Screen: the host sets keys, buttons, axes and touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, A, D, F, L, Q, S, T, Space, LeftShift, Escape, Return, KeypadEnter, UpArrow, DownArrow }
    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touches = new Touch[0];

        static void Set(string id, bool pressed)
        {
            if (pressed && held.Add(id)) down.Add(id);
            if (!pressed) held.Remove(id);
        }
        public static void SetKey(KeyCode key, bool pressed) { Set("key:" + key, pressed); }
        public static void SetButton(string name, bool pressed) { Set("button:" + name, pressed); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetTouches(params Touch[] t) { touches = t; }
        internal static void EndFrame() { down.Clear(); }
        internal static void Clear() { held.Clear(); down.Clear(); axes.Clear(); touches = new Touch[0]; }

        public static bool GetKey(KeyCode key) { return held.Contains("key:" + key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains("key:" + key); }
        /// <summary>
        /// Only the names t and q are recognised; any other name reads as not pressed, whereas
        /// Unity maps every key name and throws on unknown ones.
        /// </summary>
        public static bool GetKeyDown(string name) { return GetKeyDown(name == "t" ? KeyCode.T : name == "q" ? KeyCode.Q : KeyCode.None); }
        public static bool GetButtonDown(string name) { return down.Contains("button:" + name); }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
        public static float GetAxisRaw(string name) { return GetAxis(name); }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Time
    {
        internal static double now, unscaledNow;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, whatever the display.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }
}
