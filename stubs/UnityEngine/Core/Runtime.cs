// Stand-in for the Unity engine (UnityEngine): Time, Input, Debug, Application, Screen, SystemInfo, PlayerPrefs, Resources, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static double t, ut, rt;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; } = 1f / 60;
        public static float unscaledDeltaTime { get; private set; } = 1f / 60;
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }
        public static float time { get { return (float)t; } }
        public static double timeAsDouble { get { return t; } }
        public static float unscaledTime { get { return (float)ut; } }
        public static float realtimeSinceStartup { get { return (float)rt; } }
        public static double realtimeSinceStartupAsDouble { get { return rt; } }
        public static float timeSinceLevelLoad { get { return (float)t; } }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            t += deltaTime; ut += dt; rt += dt;
        }
        internal static void Reset() { t = ut = rt = 0; frameCount = 0; timeScale = 1f; deltaTime = unscaledDeltaTime = 1f / 60; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift = 304, RightShift = 303, LeftControl = 306, RightControl = 305, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool anyKey { get { return down.Count > 0; } }
        public static int touchCount { get { return 0; } }
        public static bool touchSupported { get { return false; } }
        public static bool multiTouchEnabled { get; set; }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }
        internal static void Press(KeyCode key) { pending.Add(key); }
        internal static void BeginFrame() { down = pending; pending = new HashSet<KeyCode>(); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { pending.Clear(); down.Clear(); mousePosition = Vector3.zero; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        static void Write(LogType type, string message, string stack)
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            Console.WriteLine(prefix + message);
            Application.Raise(message, stack ?? "", type);
        }
        static string S(object o) { return o == null ? "Null" : o.ToString(); }
        public static void Log(object message) { Write(LogType.Log, S(message), null); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, S(message), null); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, S(message), null); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, S(message), null); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum SystemLanguage { English = 10, Unknown = 42 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        internal static void Raise(string m, string s, LogType t) { logMessageReceived?.Invoke(m, s, t); logMessageReceivedThreaded?.Invoke(m, s, t); }
        internal static void ClearLogHandlers() { logMessageReceived = null; logMessageReceivedThreaded = null; }

        public static string persistentDataPath { get { return Host.DataFolder; } }
        public static string dataPath { get { var p = Path.Combine(Host.DataFolder, "Assets"); Directory.CreateDirectory(p); return p; } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static bool runInBackground { get; set; }
        public static string version { get { return "1.0"; } }
        public static string unityVersion { get { return "2018.4.0f1"; } }
        public static string productName { get { return "Cubeology Flags"; } }
        public static string companyName { get { return "Milenia"; } }
        public static string identifier { get { return "com.milenia.cubeologyflags"; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit()
        {
            Console.WriteLine("Quit");
            foreach (var mb in Engine.FindAll(typeof(MonoBehaviour), false).Cast<MonoBehaviour>().ToArray()) Engine.Call(mb, "OnApplicationQuit");
            Host.quit = true;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public struct Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static float dpi { get { return 420f; } }
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
        internal static void Reset() { width = 1080; height = 1920; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string p = Path.Combine(Host.DataFolder, "DeviceId.txt");
                if (!File.Exists(p)) File.WriteAllText(p, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(p).Trim();
            }
        }
        public static string deviceModel { get { return "Stand-in Device"; } }
        public static string deviceName { get { return "Stand-in"; } }
        public static string operatingSystem { get { return "Android OS 9"; } }
        public static int systemMemorySize { get { return 4096; } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JToken> prefs;
        static string FilePath { get { return Path.Combine(Host.DataFolder, "PlayerPrefs.json"); } }
        static Dictionary<string, JToken> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, JToken>() : new Dictionary<string, JToken>();
                return prefs;
            }
        }
        internal static void Reload() { prefs = null; }
        static void Set(string key, JToken v) { Prefs[key] = v; Save(); }
        public static void SetInt(string key, int value) { Set(key, new JValue(value)); }
        public static void SetFloat(string key, float value) { Set(key, new JValue(value)); }
        public static void SetString(string key, string value) { Set(key, new JValue(value)); }
        static JToken Get(string key) { return Prefs.TryGetValue(key, out var v) ? v : null; }
        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key); return v != null && v.Type == JTokenType.Integer ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { var v = Get(key); return v != null && v.Type == JTokenType.Float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { var v = Get(key); return v != null && v.Type == JTokenType.String ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented)); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly string[] TextExt = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml" };
        static readonly string[] ImageExt = { ".png", ".jpg", ".jpeg" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
        internal static void Clear() { cache.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            bool wantText = type.IsAssignableFrom(typeof(TextAsset));
            bool wantImage = type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite);
            string full = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, file + ".*").OrderBy(f => f, StringComparer.Ordinal))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (Path.GetFileNameWithoutExtension(f) != file) continue;
                string key = f + "|" + type.FullName;
                if (cache.TryGetValue(key, out var hit)) return hit;
                Object result = null;
                if (wantText && TextExt.Contains(ext)) result = new TextAsset(File.ReadAllBytes(f));
                else if (wantImage && ImageExt.Contains(ext))
                {
                    var tex = new Texture2D(2, 2);
                    tex.LoadImage(File.ReadAllBytes(f));
                    tex.name = file;
                    result = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : tex;
                }
                if (result == null) continue;
                result.name = file;
                return cache[key] = result;
            }
            return null;
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Select(Path.GetFileNameWithoutExtension).Distinct().OrderBy(n => n, StringComparer.Ordinal)
                .Select(n => Load<T>((path.Length > 0 ? path.TrimEnd('/') + "/" : "") + n)).Where(o => o != null).ToArray();
        }
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation().Schedule(null); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
}
