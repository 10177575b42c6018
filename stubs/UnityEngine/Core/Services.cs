// Stand-in for Unity services (UnityEngine.Analytics, UnityEngine.Advertisements) and an Android device with no packages installed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public static bool enabled { get; set; } = true;
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, new Dictionary<string, object>());
        }
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Console.WriteLine("Analytics: " + customEventName + " {" + data + "}");
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
        public string gamerSid { get; set; }
    }

    public static class Advertisement
    {
        public static string version { get { return "2.0.8"; } }
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get { return false; } }
        public static bool testMode { get; private set; }
        public static bool debugMode { get; set; }
        internal static void Reset() { isInitialized = false; }
        public static void Initialize(string gameId) { Initialize(gameId, false); }
        public static void Initialize(string gameId, bool testMode) { isInitialized = true; Advertisement.testMode = testMode; }
        public static bool IsReady() { return isInitialized; }
        public static bool IsReady(string placementId) { return isInitialized; }
        public static void Show() { Show(null, null); }
        public static void Show(string placementId) { Show(placementId, null); }
        public static void Show(ShowOptions showOptions) { Show(null, showOptions); }
        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!isInitialized) { showOptions?.resultCallback?.Invoke(ShowResult.Failed); return; }
            Console.WriteLine("Advertisement: " + (placementId ?? "video"));
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    // A Java object on a device: the activity, its package manager (no packages installed) and empty lists.
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "getPackageManager": return Make<T>("android.content.pm.PackageManager");
                case "getInstalledPackages": case "getInstalledApplications": return Make<T>("java.util.ArrayList");
                case "size": return (T)(object)0;
                case "isEmpty": return (T)(object)true;
                case "getPackageName": return (T)(object)Application.identifier;
                case "getPackageInfo": case "getApplicationInfo": case "get":
                    throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + (args.Length > 0 ? args[0] : ""));
                default: return default(T);
            }
        }
        public void Call(string methodName, params object[] args) { }
        public T Get<T>(string fieldName) { return default(T); }
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) { return fieldName == "currentActivity" ? Make<T>("com.unity3d.player.UnityPlayerActivity") : default(T); }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        static T Make<T>(string cls) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(cls) : default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
