// Stand-in for the GameSparks SDK (GameSparks.Core): the GS connection, typed requests and responses, timer and socket.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Messages;
using GameSparks.Platforms;
using GameSparks.Server;
using GameSparks.Unity;
using UnityEngine;

namespace GameSparks.Core
{
    public static class GS
    {
        class Pending { public GSRequestData data; public bool durable; public float deadline; public int timeout; public Action<GSObject> handler; }

        public static Action<bool> GameSparksAvailable;
        const string TokenKey = "gamesparks.authtoken";
        public static int RequestTimeoutSeconds = 10;
        public static bool Available { get; private set; }
        public static bool Authenticated { get; private set; }
        public static PlatformBase GSPlatform { get; private set; }

        static IGameSparksWebSocket socket;
        static IGameSparksTimer timer;
        static int nextRequestId;
        static readonly Dictionary<string, Pending> pending = new Dictionary<string, Pending>();
        /// <summary>
        /// Durable requests wait here in memory only, so they are lost when the process ends or
        /// Reset runs; the GameSparks SDK stores them on the device and sends them again after a
        /// restart.
        /// </summary>
        static readonly List<Pending> durableQueue = new List<Pending>();

        static GS() { Host.Resetting += Reset; }

        public static void Initialise(PlatformBase platform)
        {
            Disconnect();
            GSPlatform = platform;
            if (timer == null)
            {
                timer = platform.GetTimer();
                timer.Initialize(1000, CheckTimeouts);
            }
            IGameSparksWebSocket s = null;
            s = platform.GetSocket(platform.ServiceUrl, json => { if (s == socket) OnMessage(json); },
                () => { if (s == socket) Lost(); }, () => { }, error => { if (s == socket) { platform.DebugMsg("GS: " + error); Lost(); } });
            socket = s;
            socket.Open();
        }

        public static void Disconnect()
        {
            CloseSocket();
            Lost();
        }

        internal static void Send(GSRequestData data, bool durable, int timeoutSeconds, Action<GSObject> handler)
        {
            var p = new Pending { data = data, durable = durable, timeout = timeoutSeconds, handler = handler };
            var type = data.GetString("@class");
            bool auth = type == ".DeviceAuthenticationRequest" || type == ".AuthenticationRequest" || type == ".RegistrationRequest";
            if (Available && (Authenticated || auth || !durable)) Transmit(p);
            else if (durable) durableQueue.Add(p);
            else Host.Post(() => Fail(p, "timeout"));
        }

        static void Transmit(Pending p)
        {
            var id = (++nextRequestId).ToString();
            p.data.AddString("requestId", id);
            p.deadline = Time.unscaledTime + p.timeout;
            pending[id] = p;
            socket.Send(p.data.JSON);
        }

        static void Fail(Pending p, string reason)
        {
            var o = new GSObject(p.data.GetString("@class").Replace("DeviceAuthentication", "Authentication").Replace("Request", "Response"));
            o.BaseData["error"] = new GSData(new Dictionary<string, object> { { "error", reason } });
            p.handler(o);
        }

        static void OnMessage(string json)
        {
            var o = (GSObject)GSData.FromJSON(json);
            var type = o.Type ?? "";
            if (type == ".AuthenticatedConnectResponse")
            {
                if (o.ContainsKey("error")) { GSPlatform.DebugMsg("GS: connection refused " + o.GetGSData("error").JSON); Disconnect(); }
                else if (o.ContainsKey("nonce"))
                {
                    var reply = new GSRequestData().AddString("@class", ".AuthenticatedConnectRequest")
                        .AddString("hmac", GSPlatform.MakeHmac(o.GetString("nonce"), GSPlatform.ApiSecret))
                        .AddString("os", GSPlatform.DeviceOS).AddString("platform", GSPlatform.Platform);
                    var token = PlayerPrefs.GetString(TokenKey, "");
                    if (token != "") reply.AddString("authToken", token);
                    socket.Send(reply.JSON);
                }
                else
                {
                    Available = true;
                    GSPlatform.DebugMsg("GS: available, session " + o.GetString("sessionId"));
                    if (o.GetString("userId") != null) SetAuthenticated();
                    if (GameSparksAvailable != null) GameSparksAvailable(true);
                }
                return;
            }
            if (type.EndsWith("Response"))
            {
                Pending p;
                var id = o.GetString("requestId");
                if (id == null || !pending.TryGetValue(id, out p)) return;
                pending.Remove(id);
                if (!o.ContainsKey("error") && o.GetString("authToken") != null && o.GetString("userId") != null)
                {
                    PlayerPrefs.SetString(TokenKey, o.GetString("authToken"));
                    PlayerPrefs.Save();
                    SetAuthenticated();
                }
                p.handler(o);
            }
            else GSMessage.Handle(o);
        }

        static void SetAuthenticated()
        {
            Authenticated = true;
            var queued = durableQueue.ToList();
            durableQueue.Clear();
            foreach (var q in queued) Transmit(q);
        }

        static void CheckTimeouts()
        {
            foreach (var pair in pending.Where(pair => !pair.Value.durable && pair.Value.deadline <= Time.unscaledTime).ToList())
            {
                pending.Remove(pair.Key);
                Fail(pair.Value, "timeout");
            }
        }

        static void CloseSocket()
        {
            var s = socket;
            socket = null;
            if (s != null) s.Close();
        }

        static void Lost()
        {
            socket = null;
            bool was = Available;
            Available = false;
            Authenticated = false;
            var inFlight = pending.Values.ToList();
            pending.Clear();
            foreach (var p in inFlight)
            {
                p.data.BaseData.Remove("requestId");
                if (p.durable) durableQueue.Add(p);
                else Host.Post(() => Fail(p, "timeout"));
            }
            if (was && GameSparksAvailable != null) GameSparksAvailable(false);
        }

        static void Reset()
        {
            CloseSocket();
            if (timer != null) timer.Stop();
            timer = null;
            GSPlatform = null;
            Available = Authenticated = false;
            pending.Clear();
            durableQueue.Clear();
            GameSparksAvailable = null;
            ScriptMessage.Listener = null;
            NewHighScoreMessage.Listener = null;
            GameSparksSettings.SetInstance(null);
        }
    }

    public abstract class GSTypedRequest<TRequest, TResponse> where TRequest : GSTypedRequest<TRequest, TResponse> where TResponse : GSTypedResponse
    {
        protected GSRequestData request;
        bool durable;

        protected GSTypedRequest(string requestType)
        {
            request = new GSRequestData();
            request.AddString("@class", "." + requestType);
        }

        protected abstract GSTypedResponse BuildResponse(GSObject response);

        public TRequest SetDurable(bool durable) { this.durable = durable; return (TRequest)this; }

        public void Send() { Send(null, null); }
        public void Send(Action<TResponse> callback) { Send(callback, callback); }
        public void Send(Action<TResponse> successCallback, Action<TResponse> errorCallback) { Send(successCallback, errorCallback, GS.RequestTimeoutSeconds); }
        public void Send(Action<TResponse> successCallback, Action<TResponse> errorCallback, int timeoutSeconds)
        {
            GS.Send(new GSRequestData(request), durable, timeoutSeconds, o =>
            {
                var response = (TResponse)BuildResponse(o);
                var callback = response.HasErrors ? errorCallback : successCallback;
                if (callback != null) callback(response);
            });
        }
    }

    public class GSTypedResponse
    {
        protected GSData response;
        public GSTypedResponse(GSData response) { this.response = response; }
        public GSData BaseData { get { return response; } }
        public GSData ScriptData { get { return response.GetGSData("scriptData"); } }
        public GSData Errors { get { return response.GetGSData("error"); } }
        public bool HasErrors { get { return response.ContainsKey("error"); } }
        public string JSONString { get { return response.JSON; } }
    }

    public interface IGameSparksTimer
    {
        void Initialize(int interval, Action callback);
        void Stop();
    }

    // Runs on the engine's frame loop: checks the unscaled clock once a frame.
    public class GameSparksTimer : IGameSparksTimer
    {
        float interval, due;
        Action callback;
        bool running;

        public void Initialize(int interval, Action callback)
        {
            this.interval = interval / 1000f;
            this.callback = callback;
            due = Time.unscaledTime + this.interval;
            running = true;
            Host.Post(Tick);
        }

        void Tick()
        {
            if (!running) return;
            if (Time.unscaledTime >= due) { due = Time.unscaledTime + interval; callback(); }
            if (running) Host.Post(Tick);
        }

        public void Stop() { running = false; }
    }

    public interface IGameSparksWebSocket
    {
        void Open();
        void Send(string message);
        void Close();
    }

    // The socket reaches the in-process game server: frames go to it at once, its frames come back on a later frame.
    public class GameSparksWebSocket : IGameSparksWebSocket
    {
        string url;
        Action<string> messageReceived, error;
        Action closed, opened;
        GameSparksServer.Connection link;
        bool open;

        public void Initialize(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error)
        {
            this.url = url;
            this.messageReceived = messageReceived;
            this.closed = closed;
            this.opened = opened;
            this.error = error;
        }

        public void Open()
        {
            open = true;
            Host.Post(() => { if (open) opened(); });
            link = GameSparksServer.Connect(url, this);
            if (link == null) { open = false; Host.Post(() => error("Connection refused: " + url)); }
        }

        public void Send(string message) { if (open) GameSparksServer.Receive(link, message); }

        public void Close()
        {
            if (!open) return;
            open = false;
            GameSparksServer.Disconnected(link);
        }

        internal void Deliver(string message) { Host.Post(() => { if (open) messageReceived(message); }); }

        internal void CloseFromServer() { Host.Post(() => { if (open) { open = false; closed(); } }); }
    }
}
