// Stand-in for Unity's engine: Input, Debug, Application, Screen, SystemInfo, GUI (records what is drawn) and small enums.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static readonly Queue<(Vector3 pos, string phase)> queue = new Queue<(Vector3, string)>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Vector3 mouse; static bool mHeld, mDown, mUp;
        internal static void Clear() { queue.Clear(); pressed.Clear(); down.Clear(); held.Clear(); up.Clear(); mouse = Vector3.zero; mHeld = mDown = mUp = false; }
        internal static void NextFrame()
        {
            up.Clear(); up.UnionWith(held); held.Clear(); down.Clear();
            down.UnionWith(pressed); held.UnionWith(pressed); pressed.Clear();
            mDown = mUp = false;
            if (queue.Count > 0)
            {
                var (p, ph) = queue.Dequeue();
                mouse = p;
                if (ph == "down") mDown = mHeld = true;
                else if (ph == "up") { mUp = true; mHeld = false; }
                else mHeld = true;
            }
        }
        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && mDown;
        public static bool GetMouseButton(int button) => button == 0 && mHeld;
        public static int touchCount => mHeld || mUp ? 1 : 0;
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKeyUp(string name) => GetKeyUp(Key(name));
        static KeyCode Key(string n) => Enum.TryParse<KeyCode>(n, true, out var k) ? k : throw new ArgumentException("no key named " + n);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message is null ? "Null" : message.ToString());
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogException(Exception e) => Log("Exception: " + e);
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }
    public static class Application
    {
        /// <summary>
        /// The platform is fixed to Android and isEditor to false here, unlike Unity, which reports
        /// the device and context the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }
    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        static bool Landscape => orientation == ScreenOrientation.LandscapeLeft;
        /// <summary>
        /// Screen size is a fixed 1080 by 1920, swapped when the orientation is set to
        /// LandscapeLeft, unlike Unity, which reports the real display resolution.
        /// </summary>
        public static int width => Landscape ? 1920 : 1080;
        public static int height => Landscape ? 1080 : 1920;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = "5f2a9c1e7b3d4e6f8a0b1c2d3e4f5a6b"; // the host sets it from GOLF_DEVICE
        public static string operatingSystem => "Android OS 10 / API-29";
        public static string deviceModel => "StandIn Phone";
    }

    public enum TextAnchor { UpperLeft, UpperRight = 2 }
    public class GUIStyleState { public Color textColor = Color.black; }
    public class GUIStyle
    {
        public TextAnchor alignment; public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }
    public static class GUI
    {
        internal static readonly List<string> drawn = new List<string>();
        public static Matrix4x4 matrix = Matrix4x4.identity;
        /// <summary>
        /// The label is only recorded as text in drawn, and its position and style are ignored,
        /// unlike Unity, which renders it on screen.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style = null) => drawn.Add(text);
        public static void DrawTexture(Rect position, Texture image) => drawn.Add($"[texture {image?.name}]");
    }
}
