// Stand-in for the GameSparks SDK (GameSparks.Platforms.PlatformBase): what a platform gives GS (device, settings, timer, socket, HMAC).
using System;
using GameSparks.Core;
using GameSparks.Unity;
using UnityEngine;

namespace GameSparks.Platforms
{
    public abstract class PlatformBase
    {
        public abstract IGameSparksTimer GetTimer();
        public abstract string MakeHmac(string stringToHmac, string secret);
        public abstract IGameSparksWebSocket GetSocket(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error);

        public virtual string DeviceId { get { return SystemInfo.deviceUniqueIdentifier; } }
        /// <summary>
        /// A fixed value in this stub; the SDK's platform base reports the operating system the
        /// game runs on.
        /// </summary>
        public virtual string DeviceOS { get { return "STANDALONE"; } }
        public virtual string Platform { get { return "Default"; } }
        public virtual string ApiSecret { get { return GameSparksSettings.ApiSecret; } }
        public virtual string ServiceUrl { get { return GameSparksSettings.ServiceUrl; } }
        public virtual void DebugMsg(string message) { if (GameSparksSettings.DebugBuild) Debug.Log(message); }
    }
}
