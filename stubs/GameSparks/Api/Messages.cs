// Stand-in for the GameSparks SDK (GameSparks.Api.Messages): messages the server pushes, built by their "@class" handler.
using System;
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
    public class GSMessage : GSTypedResponse
    {
        /// <summary>
        /// This stub registers only two message classes, and Handle ignores other messages. The
        /// GameSparks SDK registers a handler for each of its message types.
        /// </summary>
        public static Dictionary<string, Func<GSData, GSMessage>> handlers = new Dictionary<string, Func<GSData, GSMessage>>
        {
            { ".ScriptMessage", data => new ScriptMessage(data) },
            { ".NewHighScoreMessage", data => new NewHighScoreMessage(data) },
        };

        public GSMessage(GSData data) : base(data) { }
        public virtual void NotifyListeners() { }

        internal static void Handle(GSData data)
        {
            Func<GSData, GSMessage> handler;
            var type = data.GetString("@class");
            var ext = data.GetString("extCode");
            if ((ext != null && handlers.TryGetValue(type + "_" + ext, out handler)) || handlers.TryGetValue(type, out handler))
                handler(data).NotifyListeners();
        }
    }

    public class ScriptMessage : GSMessage
    {
        public static Action<ScriptMessage> Listener;
        public ScriptMessage(GSData data) : base(data) { }
        public GSData Data { get { return response.GetGSData("data"); } }
        public override void NotifyListeners() { if (Listener != null) Listener(this); }
    }

    public class NewHighScoreMessage : GSMessage
    {
        public static Action<NewHighScoreMessage> Listener;
        public NewHighScoreMessage(GSData data) : base(data) { }
        public string LeaderboardName { get { return response.GetString("leaderboardName"); } }
        public override void NotifyListeners() { if (Listener != null) Listener(this); }
    }
}
