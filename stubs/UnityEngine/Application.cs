// Stand-in for Unity's engine (Application, Screen, Input, Camera): not Unity. The host sets the input for one frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android }
    public enum SystemLanguage { English, Korean, Japanese, ChineseSimplified, ChineseTraditional }
    public enum KeyCode { None, Backspace, Tab, Return, Escape, Space }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>The phone the game is played on: Escape is its back key.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.GetFullPath("save");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("ko")) return SystemLanguage.Korean;
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("zh_CN")) return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("zh_TW")) return SystemLanguage.ChineseTraditional;
                return SystemLanguage.English;
            }
        }

        public static void OpenURL(string url) { Console.WriteLine("url: " + url); }
        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int sleepTimeout;
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public struct Touch { public Vector2 position; }

    public static class Input
    {
        /// <summary>Set by the host; keys and the wheel hold for one frame.</summary>
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool anyKeyPressed;
        public static float scrollWheel;
        public static Vector3 mousePosition;
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool anyKey { get { return anyKeyPressed || keys.Count > 0; } }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scrollWheel : 0f; }

        internal static void EndFrame() { keys.Clear(); anyKeyPressed = false; scrollWheel = 0f; }
        internal static void Clear() { EndFrame(); mousePosition = Vector3.zero; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Behaviour b in Engine.behaviours)
                    if (b is Camera c && c.isActiveAndEnabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (p.x - 0.5f) * 2f * orthographicSize * aspect, at.y + (p.y - 0.5f) * 2f * orthographicSize, p.z);
        }
    }
}
