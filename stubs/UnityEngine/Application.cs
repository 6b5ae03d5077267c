// Stand-in for the Unity engine: Application, Debug, Input (no device; keys pressed by the host or the tests), Screen and Handheld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese, English, Japanese, Korean, ChineseSimplified, ChineseTraditional }

    public static class Application
    {
        public static bool isEditor => false;
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        /// GAME_DATA_PATH if set, else ~/.local/share/idle-fishing; read on every call.
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (!string.IsNullOrEmpty(p)) return p;
                string home = Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                return Path.Combine(home, ".local", "share", "idle-fishing");
            }
        }

        /// The machine's UI language, among those the game tells apart; English for any other.
        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh": return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);

        /// Every component gets OnApplicationQuit (the game saves); the process itself goes on.
        public static void Quit()
        {
            Console.Out.WriteLine("Application.Quit");
            Engine.Quit();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message?.ToString() ?? "Null");
        internal static void LogWarning(object message) => Log("Warning: " + message);
        internal static void LogError(object message) => Log("Error: " + message);
        internal static void LogException(Exception e) => Log("Exception: " + e);
    }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { P, U }

    /// No input device: nothing is touched, and a key or the mouse is down only when the host or a test presses it.
    public static class Input
    {
        internal static readonly Dictionary<string, int> _pressed = new Dictionary<string, int>();
        /// Not Unity: presses a key (Unity's key name: "escape", "u") for the next frame.
        public static void PressKey(string name) => _pressed[name.ToLowerInvariant()] = Time._frame + 1;
        public static bool simulateMouseWithTouches = true;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => touches[index];
        static Vector3? _mouse;
        static int _mouseDown = -1;
        /// Not Unity: holds the left button down at a screen point from the next frame (a second call drags it), null lets go.
        public static void HoldMouse(Vector3? position)
        {
            if (_mouse == null && position != null) _mouseDown = Time._frame + 1;
            _mouse = position;
        }
        public static Vector3 mousePosition => _mouse ?? Vector3.zero;
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
        public static bool GetKeyDown(string name) => _pressed.TryGetValue(name.ToLowerInvariant(), out int frame) && frame == Time._frame;
        public static bool GetMouseButton(int button) => button == 0 && _mouse != null;
        public static bool GetMouseButtonDown(int button) => button == 0 && _mouse != null && _mouseDown == Time._frame;
        public static void ResetInputAxes() { }
    }

    /// A phone held upright.
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static float dpi => 320f;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }
}
