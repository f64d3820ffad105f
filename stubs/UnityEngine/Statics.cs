// Stand-in for Unity's static services: Time (fixed step, driven by Engine), Random (System.Random,
// InitState makes a run repeatable), Debug (one printed line each; this is a release build),
// Application (a Linux player), Physics (the gravity
// setting only), Screen, Input
// (keys and mouse set by the host), Camera and the immediate-mode GUI (buttons listed and clicked by
// label).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime => deltaTime;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedTime => time;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            unscaledTime += step;
            time += deltaTime;
        }
        internal static void Reset()
        {
            timeScale = 1; deltaTime = unscaledDeltaTime = time = unscaledTime = 0; frameCount = 0;
        }
    }

    public static class Random
    {
        static System.Random s_random = new System.Random();
        public static void InitState(int seed) => s_random = new System.Random(seed);
        public static float value => (float)s_random.NextDouble();
        /// Inclusive of both ends for floats, exclusive of max for ints, as Unity's.
        public static float Range(float min, float max) => min + (float)s_random.NextDouble() * (max - min);
        public static int Range(int min, int max) => max <= min ? min : s_random.Next(min, max);
    }

    public static class Debug
    {
        public static Action<string> Output = Console.WriteLine;
        public static bool isDebugBuild => false;
        public static void Log(object message) => Output($"{message}");
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Output($"Warning: {message}");
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Output($"Error: {message}");
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) => Output($"Exception: {e}");
    }


    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static bool runInBackground;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// The player always plays; there is no edit mode here.
        public static bool isPlaying => true;
        /// The device is online; a test may set it unreachable.
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "slots-game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadSceneAsync(name);
        public static void OpenURL(string url) => Debug.Log($"[OpenURL] {url}");
        public static void Quit()
        {
            Debug.Log("[Application] Quit");
            Engine.QuitRequested = true;
        }
    }

    /// Only the gravity setting; nothing simulates here.
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static int s_frame = -1;
        public static Vector3 mousePosition;
        /// The host presses a key for the next frame.
        public static void PressKey(KeyCode key) { s_down.Add(key); s_frame = Time.frameCount + 1; }
        static bool Current => Time.frameCount == s_frame;
        public static bool GetKeyDown(KeyCode key) => Current && s_down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Current && s_down.Contains(key);
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        internal static void EndFrame() { if (Time.frameCount >= s_frame) s_down.Clear(); }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public int fontSize;
    }

    public static class GUI
    {
        public static int depth;
        /// Labels of the GUI buttons drawn in the last pass.
        public static readonly List<string> Buttons = new List<string>();
        static readonly List<string> s_current = new List<string>();
        static string s_click;
        /// The host clicks a GUI button by label; it fires at the next pass that draws it.
        public static void Click(string label) => s_click = label;
        internal static void BeginPass() => s_current.Clear();
        internal static void EndPass() { Buttons.Clear(); Buttons.AddRange(s_current); }
        public static bool Button(Rect position, string text)
        {
            s_current.Add(text);
            if (s_click != text) return false;
            s_click = null;
            return true;
        }
        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);
    }
}
