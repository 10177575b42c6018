// Stand-in for the GameSparks SDK (GameSparks.Unity): the scene component that starts GS, and the game's connection settings.
using System;
using System.Linq;
using GameSparks.Core;
using GameSparks.Platforms;
using UnityEngine;

namespace GameSparks.Unity
{
    [Serializable]
    public class GameSparksSettings
    {
        public string apiKey = "";
        public string apiSecret = "";
        public bool previewBuild = true;
        public bool debugBuild;
        public string credential = "device";

        static GameSparksSettings instance;
        /// <summary>
        /// In this stub the settings are a plain object created empty on first use, unlike the
        /// GameSparks SDK, where they are a ScriptableObject asset loaded from Resources.
        /// </summary>
        public static GameSparksSettings Instance { get { return instance ?? (instance = new GameSparksSettings()); } }
        public static void SetInstance(GameSparksSettings settings) { instance = settings; }

        public static string ApiKey { get { return Instance.apiKey; } }
        public static string ApiSecret { get { return Instance.apiSecret; } }
        public static bool PreviewBuild { get { return Instance.previewBuild; } }
        public static bool DebugBuild { get { return Instance.debugBuild; } }
        public static string ServiceUrl
        {
            get { return string.Format("wss://{0}-{1}.ws.gamesparks.net/ws/{2}/{1}", PreviewBuild ? "preview" : "live", ApiKey, Instance.credential); }
        }
    }

    public class GameSparksUnity : MonoBehaviour
    {
        public GameSparksSettings settings = new GameSparksSettings();

        // Starts GS with the game's own platform class (GameSparks.Platforms.DefaultPlatform), as the SDK does.
        protected virtual void Start()
        {
            GameSparksSettings.SetInstance(settings);
            var type = GetType().Assembly.GetType("GameSparks.Platforms.DefaultPlatform")
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("GameSparks.Platforms.DefaultPlatform")).First(t => t != null);
            GS.Initialise((PlatformBase)Activator.CreateInstance(type));
        }
    }
}
