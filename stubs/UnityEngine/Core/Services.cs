// Stand-in for Unity services (UnityEngine.Analytics, UnityEngine.Advertisements) and an Android device with no packages installed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // Only prints the event and always answers Ok. The Unity service sends the event and
            // can return other results.
            Console.WriteLine("Analytics: " + customEventName + " {" + string.Join(", ", (eventData ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value)) + "}");
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    // Ads are ready once initialised and finish as soon as they are shown.
    public static class Advertisement
    {
        public static string version { get { return "2.0.8"; } }
        public static bool isInitialized { get; private set; }
        internal static void Reset() { isInitialized = false; }
        /// <summary>
        /// The game id and test mode are ignored.
        /// </summary>
        public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }
        public static bool IsReady() { return isInitialized; }
        public static bool IsReady(string placementId) { return isInitialized; }
        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            if (!isInitialized) { showOptions?.resultCallback?.Invoke(ShowResult.Failed); return; }
            Console.WriteLine("Advertisement: " + placementId);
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

    // A Java object on a device: the activity, its package manager with no packages installed, empty lists.
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "getPackageManager": return Make<T>("android.content.pm.PackageManager");
                case "getInstalledPackages": return Make<T>("java.util.ArrayList");
                case "size": return (T)(object)0;
                case "getPackageInfo": case "get":
                    throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + (args.Length > 0 ? args[0] : ""));
                default: return default(T);
            }
        }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return fieldName == "currentActivity" ? Make<T>("com.unity3d.player.UnityPlayerActivity") : default(T); }
        static T Make<T>(string cls) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(cls) : default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
