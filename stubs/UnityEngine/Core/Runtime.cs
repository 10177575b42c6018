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
        public static int frameCount { get; private set; }
        public static float time { get { return (float)t; } }
        public static double timeAsDouble { get { return t; } }
        public static float unscaledTime { get { return (float)ut; } }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            t += deltaTime; ut += dt; rt += dt;
        }
        internal static void Reset() { t = ut = rt = 0; frameCount = 0; timeScale = 1f; deltaTime = unscaledDeltaTime = 1f / 60; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

    public static class Input
    {
        static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void Press(KeyCode key) { pending.Add(key); }
        internal static void BeginFrame() { down = pending; pending = new HashSet<KeyCode>(); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { pending.Clear(); down.Clear(); mousePosition = Vector3.zero; }
    }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(LogType type, string message, string stack)
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            Console.WriteLine(prefix + message);
            Application.Raise(message, stack ?? "", type);
        }
        static string S(object o) { return o == null ? "Null" : o.ToString(); }
        public static void Log(object message) { Write(LogType.Log, S(message), null); }
        public static void LogWarning(object message) { Write(LogType.Warning, S(message), null); }
        public static void LogError(object message) { Write(LogType.Error, S(message), null); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Raise(string m, string s, LogType t) { logMessageReceived?.Invoke(m, s, t); }
        internal static void ClearLogHandlers() { logMessageReceived = null; }

        public static string persistentDataPath { get { return Host.DataFolder; } }
        public static string dataPath { get { var p = Path.Combine(Host.DataFolder, "Assets"); Directory.CreateDirectory(p); return p; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Only prints the URL. Unity opens it in the device's browser or handler.
        /// </summary>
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
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        /// <summary>
        /// The fullscreen flag is ignored, and width and height change at once. Unity applies a new
        /// resolution only after the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
        internal static void Reset() { width = 1080; height = 1920; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                // The value is a random GUID that is written once to a file in the data folder and
                // then reread. Unity derives it from the device itself.
                string p = Path.Combine(Host.DataFolder, "DeviceId.txt");
                if (!File.Exists(p)) File.WriteAllText(p, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(p).Trim();
            }
        }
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
        /// <summary>
        /// Every set writes the whole file at once. Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, JToken v) { Prefs[key] = v; Save(); }
        public static void SetInt(string key, int value) { Set(key, new JValue(value)); }
        public static void SetFloat(string key, float value) { Set(key, new JValue(value)); }
        public static void SetString(string key, string value) { Set(key, new JValue(value)); }
        static JToken Get(string key) { return Prefs.TryGetValue(key, out var v) ? v : null; }
        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key); return v != null && v.Type == JTokenType.Integer ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { var v = Get(key); return v != null && v.Type == JTokenType.Float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { var v = Get(key); return v != null && v.Type == JTokenType.String ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented)); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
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
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The tooltip text is discarded. Unity's attribute keeps it in a readonly tooltip field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
