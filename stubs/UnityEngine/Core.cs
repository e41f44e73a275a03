// Stand-in for Unity's static services: Time, Debug, PlayerPrefs (a file in the data folder), Application,
// Input, Screen. Time is game time, advanced a fixed step per frame by the Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Game time advanced by the Host's fixed steps, not the wall clock that Unity's
        /// realtimeSinceStartup reads.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        /// <summary>
        /// Never restarts at a scene load, unlike Unity, where it counts from the last level
        /// loaded.
        /// </summary>
        public static float timeSinceLevelLoad => time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = unscaledTime = deltaTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Host.Log("[Warning] " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) { Host.ErrorCount++; Host.Log("[Error] " + message); }
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) { Host.ErrorCount++; Host.Log("[Exception] " + e); }
        public static void Assert(bool condition, object message = null) { if (!condition) LogError("Assertion failed: " + message); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c = default, float d = 0) { }
        public static bool isDebugBuild => true;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Host.DataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, string>();
                return values;
            }
        }
        internal static void Unload() => values = null;
        /// <summary>
        /// Writes the file on every change, while Unity keeps changes in memory until Save or
        /// quitting.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key, char type) => Values.TryGetValue(key, out var v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;

        public static void SetInt(string key, int value) => Set(key, "i:" + value);
        public static void SetFloat(string key, float value) => Set(key, "f:" + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Get(key, 'f') is string v ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
        public static bool isEditor => true;
        public static bool isMobilePlatform => false;
        public static bool isPlaying => true;
        public static string persistentDataPath => Host.DataPath;
        public static string dataPath => Host.ResPath;
        public static string streamingAssetsPath => Host.ResPath;
        public static string temporaryCachePath => Host.DataPath;
        public static string version => "1.0.0";
        public static string identifier => "com.game.findinglove";
        public static string productName => "FindingLove";
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Defaults to 30 here, while Unity's default is -1, the platform's own rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static void OpenURL(string url) => Host.Log("[OpenURL] " + url);
        public static void Quit() { Host.Log("[Application.Quit]"); Host.QuitRequested = true; }
        public static void Quit(int exitCode) => Quit();
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, Mouse0 = 323 }

    public static class Input
    {
        static readonly HashSet<int> buttonsDown = new HashSet<int>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => buttonsDown.Count > 0 ? 1 : 0;
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        /// <summary>
        /// True only in the frame a press was given, unlike Unity, which stays true while the
        /// button is held.
        /// </summary>
        public static bool GetMouseButton(int button) => buttonsDown.Contains(button);
        /// <summary>
        /// Always false in this stub, while Unity gives true in the frame the button is released.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        /// <summary>
        /// Always 0 here, unlike Unity, which reads the named input axis.
        /// </summary>
        public static float GetAxis(string axis) => 0;
        /// <summary>A screen touch at (x, y) for the next frame (the player's tap).</summary>
        public static void Press(float x, float y) { mousePosition = new Vector3(x, y, 0); buttonsDown.Add(0); }
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        internal static void EndFrame() { buttonsDown.Clear(); keysDown.Clear(); }
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3, AutoRotation = 5 }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 320;
        /// <summary>The device's safe area (set by a test for a screen with a cutout).</summary>
        public static Rect safeArea { get; set; } = new Rect(0, 0, width, height);
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
}
