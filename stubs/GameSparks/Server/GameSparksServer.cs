// Stand-in for the GameSparks game server (its socket API, the game's cloud-code events and the REST config API), in-process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using GameSparks.Core;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameSparks.Server
{
    public static class GameSparksServer
    {
        public class Connection
        {
            internal GameSparksWebSocket socket;
            internal string nonce, userId;
            internal bool verified, regionSelector;
            internal DateTime sessionStart;
        }

        class Fail : Exception
        {
            public readonly JObject error;
            public Fail(string key, string value) { error = new JObject { [key] = value }; }
        }

        static JObject game, state;
        static JArray achievementsMeta, virtualGoods;
        static readonly List<Connection> connections = new List<Connection>();

        static GameSparksServer()
        {
            Host.Resetting += () => { connections.Clear(); state = null; };
        }

        public static string Folder { get { return Path.Combine(Host.DataFolder, "GameSparks"); } }
        static string StateFile { get { return Path.Combine(Folder, "state.json"); } }
        static string Downloadables { get { return Path.Combine(Folder, "downloadables"); } }
        static string Config { get { var c = Path.Combine(AppContext.BaseDirectory, "GameSparksServer"); return Directory.Exists(c) ? c : Path.Combine(AppContext.BaseDirectory, "GameSparks", "Server"); } }

        static JObject Game
        {
            get
            {
                if (game == null)
                {
                    var config = Config;
                    game = JObject.Parse(File.ReadAllText(Path.Combine(config, "game.json")));
                    achievementsMeta = JArray.Parse(File.ReadAllText(Path.Combine(config, "achievements.json")));
                    virtualGoods = JArray.Parse(File.ReadAllText(Path.Combine(config, "virtualGoods.json")));
                }
                return game;
            }
        }

        static JObject State
        {
            get
            {
                if (state == null)
                    state = File.Exists(StateFile) ? JObject.Parse(File.ReadAllText(StateFile))
                        : new JObject { ["nextPlayer"] = 1, ["players"] = new JObject(), ["leaderboards"] = new JObject() };
                return state;
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(StateFile, State.ToString());
        }

        static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); } }

        // ---------- socket API ----------

        internal static Connection Connect(string url, GameSparksWebSocket socket)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.Host.EndsWith("gamesparks.net")) return null;
            var key = uri.Segments.Last();
            var selector = key == (string)Game["regionSelector"]["apiKey"];
            if (!selector && key != (string)game["apiKey"]) return null;
            var c = new Connection { socket = socket, nonce = Guid.NewGuid().ToString("N"), regionSelector = selector };
            connections.Add(c);
            socket.Deliver(new JObject { ["@class"] = ".AuthenticatedConnectResponse", ["nonce"] = c.nonce }.ToString());
            return c;
        }

        internal static void Disconnected(Connection c) { connections.Remove(c); }

        internal static void Receive(Connection c, string json)
        {
            if (!connections.Contains(c)) return;
            var req = JObject.Parse(json);
            var type = ((string)req["@class"] ?? "").TrimStart('.');
            if (!c.verified)
            {
                var reply = new JObject { ["@class"] = ".AuthenticatedConnectResponse" };
                if (type == "AuthenticatedConnectRequest" && (string)req["hmac"] == GameSparksUtil.MakeHmac(c.nonce, (string)(c.regionSelector ? game["regionSelector"] : game)["apiSecret"]))
                {
                    c.verified = true;
                    reply["sessionId"] = Guid.NewGuid().ToString("N");
                    var token = Str(req, "authToken");
                    var resumed = token == null ? null : Players.Properties().FirstOrDefault(p => (string)p.Value["authToken"] == token);
                    if (resumed != null)
                    {
                        c.userId = resumed.Name;
                        c.sessionStart = DateTime.UtcNow;
                        reply["authToken"] = token;
                        reply["userId"] = c.userId;
                    }
                    c.socket.Deliver(reply.ToString());
                }
                else
                {
                    reply["error"] = new JObject { ["hmac"] = "INVALID" };
                    c.socket.Deliver(reply.ToString());
                    connections.Remove(c);
                    c.socket.CloseFromServer();
                }
                return;
            }
            var messages = new List<JObject>();
            JObject response;
            try { response = Handle(c, type, req, messages); }
            catch (Exception e) { response = new JObject { ["error"] = e is Fail ? ((Fail)e).error : new JObject { ["script"] = e.Message } }; }
            response["@class"] = type == "DeviceAuthenticationRequest" ? ".AuthenticationResponse" : "." + type.Replace("Request", "Response");
            response["requestId"] = req["requestId"];
            Save();
            foreach (var m in messages) c.socket.Deliver(m.ToString());
            c.socket.Deliver(response.ToString());
        }

        static string Str(JObject req, string key) { return req[key] != null && req[key].Type == JTokenType.String ? (string)req[key] : null; }
        static long Num(JObject req, string key) { var t = req[key]; return t != null && (t.Type == JTokenType.Integer || t.Type == JTokenType.Float) ? (long)t : 0; }
        static JObject Players { get { return (JObject)State["players"]; } }
        static JObject Leaderboards { get { return (JObject)State["leaderboards"]; } }

        // Where the client is: CUBEOLOGY_COUNTRY, else this machine's region where it names a country, else GB.
        static string Country
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("CUBEOLOGY_COUNTRY");
                if (!string.IsNullOrEmpty(env)) return env.ToUpperInvariant();
                var region = RegionInfo.CurrentRegion.TwoLetterISORegionName;
                return region.Length == 2 && region != "IV" ? region : "GB";
            }
        }

        static JObject Handle(Connection c, string type, JObject req, List<JObject> messages)
        {
            // The region selector's game answers a device with the country it is in, and keeps no players.
            if (c.regionSelector && type == "DeviceAuthenticationRequest")
                return new JObject { ["scriptData"] = new JObject { ["RegionSelector"] = true, ["Country"] = Country } };
            switch (type)
            {
                case "DeviceAuthenticationRequest":
                {
                    var deviceId = Str(req, "deviceId") ?? throw new Fail("deviceId", "REQUIRED");
                    var found = Players.Properties().FirstOrDefault(p => ((JArray)p.Value["deviceIds"]).Any(d => (string)d == deviceId));
                    if (found != null) return Authenticate(c, found.Name, false);
                    var id = NewPlayer(Str(req, "displayName"));
                    ((JArray)Players[id]["deviceIds"]).Add(deviceId);
                    return Authenticate(c, id, true);
                }
                case "AuthenticationRequest":
                {
                    var found = FindUser(Str(req, "userName"));
                    if (found == null || (string)found.Value["password"] != Str(req, "password")) throw new Fail("DETAILS", "UNRECOGNISED");
                    return Authenticate(c, found.Name, false);
                }
                case "RegistrationRequest":
                {
                    var userName = Str(req, "userName");
                    if (string.IsNullOrEmpty(userName)) throw new Fail("USERNAME", "REQUIRED");
                    if (string.IsNullOrEmpty(Str(req, "password"))) throw new Fail("PASSWORD", "REQUIRED");
                    if (FindUser(userName) != null) throw new Fail("USERNAME", "TAKEN");
                    var id = NewPlayer(Str(req, "displayName"));
                    Players[id]["userName"] = userName;
                    Players[id]["password"] = Str(req, "password");
                    return Authenticate(c, id, true);
                }
            }
            if (c.userId == null) throw new Fail("authentication", "NOTAUTHORIZED");
            var player = (JObject)Players[c.userId];
            switch (type)
            {
                case "ChangeUserDetailsRequest":
                {
                    var userName = Str(req, "userName");
                    if (userName != null)
                    {
                        var other = FindUser(userName);
                        if (userName == "" || (other != null && other.Name != c.userId)) throw new Fail("USERNAME", userName == "" ? "REQUIRED" : "TAKEN");
                        player["userName"] = userName;
                    }
                    if (Str(req, "newPassword") != null) player["password"] = Str(req, "newPassword");
                    return new JObject();
                }
                case "AccountDetailsRequest":
                    return new JObject { ["currency1"] = player["currency1"], ["currency2"] = player["currency2"], ["displayName"] = player["displayName"], ["userId"] = c.userId };
                case "ListVirtualGoodsRequest":
                    return new JObject { ["virtualGoods"] = virtualGoods.DeepClone() };
                case "GetDownloadableRequest":
                {
                    var shortCode = Str(req, "shortCode") ?? "";
                    var file = Directory.Exists(Downloadables) ? Directory.GetFiles(Downloadables).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == shortCode) : null;
                    // The game's own art (avatars, icons, bank items) is configured on the server: a blank placeholder picture.
                    if (file == null && Game["art"].Any(a => shortCode.StartsWith((string)a))) file = Path.Combine(Config, "blank.png");
                    if (file == null) throw new Fail("shortCode", "INVALID");
                    // The url is a file URI for a local file or the configured blank picture. The
                    // GameSparks service gives a web download address instead.
                    return new JObject { ["shortCode"] = shortCode, ["url"] = new Uri(file).AbsoluteUri, ["size"] = new FileInfo(file).Length };
                }
                case "LeaderboardDataRequest":
                {
                    var code = Str(req, "leaderboardShortCode") ?? "";
                    var entries = Ranked(code);
                    long offset = Num(req, "offset"), count = req["entryCount"] != null ? Num(req, "entryCount") : 10;
                    var page = entries.Skip((int)offset).Take((int)count).ToList();
                    var reply = new JObject { ["leaderboardShortCode"] = code };
                    if (page.Count > 0) reply["data"] = new JArray(page);
                    return reply;
                }
                case "GetLeaderboardEntriesRequest":
                {
                    var who = Str(req, "player") ?? c.userId;
                    var reply = new JObject();
                    foreach (var code in (req["leaderboards"] as JArray ?? new JArray()).Select(t => (string)t))
                    {
                        var entry = Ranked(code).FirstOrDefault(e => (string)e["userId"] == who);
                        if (entry != null) reply[code] = entry;
                    }
                    return reply;
                }
                case "EndSessionRequest":
                    return new JObject { ["sessionDuration"] = (long)(DateTime.UtcNow - c.sessionStart).TotalSeconds };
                case "LogEventRequest":
                    return new JObject { ["scriptData"] = Event(c.userId, player, Str(req, "eventKey"), req, messages) };
            }
            throw new Fail("@class", "UNKNOWN");
        }

        static JProperty FindUser(string userName)
        {
            return userName == null ? null : Players.Properties().FirstOrDefault(p => (string)p.Value["userName"] == userName);
        }

        static string NewPlayer(string displayName)
        {
            long n = (long)State["nextPlayer"];
            state["nextPlayer"] = n + 1;
            var id = n.ToString("x24");
            Players[id] = new JObject
            {
                ["deviceIds"] = new JArray(), ["userName"] = null, ["password"] = null,
                ["displayName"] = string.IsNullOrEmpty(displayName) ? "Player" + n : displayName,
                ["avatarIndex"] = 0, ["currency1"] = 0, ["currency2"] = 0, ["collectables"] = new JObject(),
                ["achievements"] = new JObject(), ["videoTime"] = null,
            };
            return id;
        }

        static JObject Authenticate(Connection c, string id, bool newPlayer)
        {
            c.userId = id;
            c.sessionStart = DateTime.UtcNow;
            Players[id]["authToken"] = Guid.NewGuid().ToString();
            return new JObject
            {
                ["authToken"] = Players[id]["authToken"], ["displayName"] = Players[id]["displayName"], ["newPlayer"] = newPlayer,
                ["userId"] = id, ["scriptData"] = new JObject { ["playerDetails"] = Details(id) },
            };
        }

        static JObject Details(string id)
        {
            var p = Players[id];
            return new JObject { ["displayName"] = p["displayName"], ["userName"] = p["userName"], ["avatarIndex"] = p["avatarIndex"], ["avatarCount"] = game["avatarCount"] };
        }

        static List<JObject> Ranked(string code)
        {
            var board = Leaderboards[code] as JObject ?? new JObject();
            var list = board.Properties().OrderByDescending(p => (long)p.Value["SCORE"]).ThenBy(p => (long)p.Value["whenMs"]).ToList();
            return list.Select((p, i) =>
            {
                var e = (JObject)p.Value.DeepClone();
                e.Remove("whenMs");
                e["rank"] = i + 1;
                e["userId"] = p.Name;
                e["userName"] = Players[p.Name] != null ? Players[p.Name]["displayName"] : null;
                return e;
            }).ToList();
        }

        static JObject Achievement(string userId, JObject player, JToken meta)
        {
            var id = (string)meta["achID"];
            var own = player["achievements"][id] as JObject;
            return new JObject
            {
                ["data"] = new JObject
                {
                    ["achID"] = id, ["progress"] = own != null ? own["progress"] : 0, ["playerID"] = userId,
                    ["dateCompleted"] = own != null ? own["dateCompleted"] : null, ["hidden"] = own != null ? own["hidden"] : meta["hidden"], ["type"] = meta["type"],
                }
            };
        }

        static JToken Event(string userId, JObject player, string key, JObject req, List<JObject> messages)
        {
            switch (key)
            {
                case "ADD_CURRENCY":
                {
                    var field = CurrencyField(Num(req, "CURRENCY_REF"));
                    long value = (long)player[field] + Num(req, "AMOUNT");
                    if (value < 0) throw new Fail(field, "INSUFFICIENT");
                    player[field] = value;
                    return new JObject { ["currency1"] = player["currency1"], ["currency2"] = player["currency2"] };
                }
                case "ADD_COLLECTABLE":
                case "ADD_COLLECTIBLE_2":
                {
                    var name = Str(req, "NAME");
                    if (string.IsNullOrEmpty(name)) throw new Fail("NAME", "REQUIRED");
                    long cost1 = Num(req, "CURRENCY1_COST"), cost2 = Num(req, "CURRENCY2_COST");
                    if (key == "ADD_COLLECTABLE" && req["COST"] != null)
                    {
                        if (CurrencyField(Num(req, "CURRENCY_REF")) == "currency1") cost1 = Num(req, "COST"); else cost2 = Num(req, "COST");
                    }
                    if ((long)player["currency1"] < cost1 || (long)player["currency2"] < cost2) throw new Fail("CURRENCY", "INSUFFICIENT");
                    player["currency1"] = (long)player["currency1"] - cost1;
                    player["currency2"] = (long)player["currency2"] - cost2;
                    var collectables = (JObject)player["collectables"];
                    var entry = collectables[name] as JObject ?? new JObject { ["qty"] = 0 };
                    entry["qty"] = (long)entry["qty"] + 1;
                    entry["date"] = Now;
                    collectables[name] = entry;
                    return new JObject { ["collectable"] = new JObject { [name] = entry.DeepClone() }, ["currency1"] = player["currency1"], ["currency2"] = player["currency2"] };
                }
                case "GET_COLLECTABLES":
                    return new JObject { ["collectables"] = player["collectables"].DeepClone() };
                case "POST_SCORE":
                {
                    long score = Num(req, "SCORE");
                    var posted = new JObject();
                    foreach (var board in new[] { new[] { "HIGH_SCORES", "GAME_MODE" }, new[] { "HIGH_SCORES_WEEKLY", "GAME_MODE_WEEKLY" } })
                    {
                        var partition = Str(req, board[1]);
                        if (string.IsNullOrEmpty(partition)) continue;
                        var code = board[0] + "." + board[1] + "." + partition;
                        var entries = Leaderboards[code] as JObject ?? (JObject)(Leaderboards[code] = new JObject());
                        var best = entries[userId];
                        if (best != null && (long)best["SCORE"] >= score) continue;
                        entries[userId] = new JObject { ["SCORE"] = score, [board[1]] = partition, ["when"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"), ["whenMs"] = Now };
                        posted[code] = score;
                        messages.Add(new JObject
                        {
                            ["@class"] = ".NewHighScoreMessage", ["messageId"] = Guid.NewGuid().ToString("N"), ["leaderboardName"] = code,
                            ["leaderboardShortCode"] = code, ["leaderboardData"] = Ranked(code).First(e => (string)e["userId"] == userId),
                        });
                    }
                    return new JObject { ["newHighScores"] = posted };
                }
                case "LOAD_ACHIEVEMENTS":
                {
                    var all = new JObject();
                    foreach (var meta in achievementsMeta) all[(string)meta["achID"]] = Achievement(userId, player, meta);
                    return all;
                }
                case "GET_ACHIEVEMENTS_METADATA":
                {
                    var id = Str(req, "ACH_ID");
                    var list = achievementsMeta.Where(m => string.IsNullOrEmpty(id) || (string)m["achID"] == id).ToList();
                    if (list.Count == 0) throw new Fail("ACH_ID", "UNKNOWN");
                    return new JObject { ["Achievements"] = new JArray(list.Select(m => m.DeepClone())) };
                }
                case "UPDATE_ACH_PROGRESS":
                {
                    var id = Str(req, "ACH_ID");
                    var meta = achievementsMeta.FirstOrDefault(m => (string)m["achID"] == id) ?? throw new Fail("ACH_ID", "UNKNOWN");
                    var own = player["achievements"][id] as JObject ?? new JObject { ["progress"] = 0, ["dateCompleted"] = null };
                    own["progress"] = Num(req, "SET_AS_TOTAL") == 1 ? Num(req, "PROGRESS") : (long)own["progress"] + Num(req, "PROGRESS");
                    own["hidden"] = 0;
                    if (own.Parent == null) player["achievements"][id] = own;
                    if (own["dateCompleted"].Type == JTokenType.Null && (long)own["progress"] >= (long)meta["steps"])
                    {
                        own["dateCompleted"] = Now;
                        messages.Add(new JObject
                        {
                            ["@class"] = ".ScriptMessage", ["extCode"] = "ACH_COMPLETED", ["messageId"] = Guid.NewGuid().ToString("N"), ["playerId"] = userId,
                            ["data"] = new JObject { ["achievementID"] = id, ["isSequence"] = meta["isSequence"] },
                        });
                    }
                    return new JObject { ["Achievement"] = Achievement(userId, player, meta) };
                }
                case "VIDEO_TIME":
                    if (req["TIME_VALUE"] != null) player["videoTime"] = Num(req, "TIME_VALUE");
                    return new JObject { ["videoTime"] = player["videoTime"] };
                case "GET_PLAYER_DETAILS":
                {
                    var id = Str(req, "ID");
                    if (id == null || Players[id] == null) throw new Fail("ID", "UNKNOWN");
                    return new JObject { ["playerDetails"] = Details(id) };
                }
                case "SET_DISPLAY_NAME":
                    if (string.IsNullOrEmpty(Str(req, "DISPLAY_NAME"))) throw new Fail("DISPLAY_NAME", "REQUIRED");
                    player["displayName"] = Str(req, "DISPLAY_NAME");
                    return new JObject { ["displayName"] = player["displayName"] };
                case "UPDATE_AVATAR_INDEX":
                {
                    long index = Num(req, "INDEX");
                    if (index < 0 || index >= (long)game["avatarCount"]) throw new Fail("INDEX", "INVALID");
                    player["avatarIndex"] = index;
                    return new JObject { ["avatarIndex"] = index };
                }
            }
            throw new Fail("eventKey", "INVALID");
        }

        static string CurrencyField(long currencyRef)
        {
            if (currencyRef != 1 && currencyRef != 2) throw new Fail("CURRENCY_REF", "INVALID");
            return "currency" + currencyRef;
        }

        // ---------- REST config API: downloadable uploads ----------

        // Answers the engine's web requests for the GameSparks config host; null for any other host.
        public static HttpResponseMessage HandleRest(HttpRequestMessage request)
        {
            var uri = request.RequestUri;
            if (uri == null || !uri.Host.EndsWith("gamesparks.net")) return null;
            var parts = uri.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            // restv2/game/<apiKey>/config/~downloadables/<shortCode>/file
            if (parts.Length != 7 || parts[0] != "restv2" || parts[1] != "game" || parts[3] != "config" || parts[4] != "~downloadables" || parts[6] != "file")
                return Reply(HttpStatusCode.NotFound, new JObject { ["error"] = "Not found" });
            if (parts[2] != (string)Game["apiKey"]) return Reply(HttpStatusCode.NotFound, new JObject { ["error"] = "Unknown game " + parts[2] });
            var auth = request.Headers.Authorization;
            var expected = Convert.ToBase64String(Encoding.UTF8.GetBytes(game["restUser"] + ":" + game["restPassword"]));
            if (auth == null || auth.Scheme != "Basic" || auth.Parameter != expected) return Reply(HttpStatusCode.Unauthorized, new JObject { ["error"] = "Unauthorized" });
            if (request.Method != HttpMethod.Post || request.Content == null) return Reply(HttpStatusCode.MethodNotAllowed, new JObject { ["error"] = "POST a file" });
            string fileName;
            var bytes = FormFile(request.Content, "file", out fileName);
            if (bytes == null) return Reply(HttpStatusCode.BadRequest, new JObject { ["error"] = "No file field" });
            var shortCode = parts[5];
            Directory.CreateDirectory(Downloadables);
            foreach (var old in Directory.GetFiles(Downloadables).Where(f => Path.GetFileNameWithoutExtension(f) == shortCode)) File.Delete(old);
            File.WriteAllBytes(Path.Combine(Downloadables, shortCode + Path.GetExtension(fileName ?? "")), bytes);
            return Reply(HttpStatusCode.OK, new JObject { ["shortCode"] = shortCode, ["size"] = bytes.Length, ["lastModified"] = Now });
        }

        static HttpResponseMessage Reply(HttpStatusCode code, JObject body)
        {
            return new HttpResponseMessage(code) { Content = new StringContent(body.ToString(), Encoding.UTF8, "application/json") };
        }

        static byte[] FormFile(HttpContent content, string field, out string fileName)
        {
            fileName = null;
            if (!(content is MultipartFormDataContent multi)) return null;
            foreach (var part in multi)
            {
                var d = part.Headers.ContentDisposition;
                if (d == null || d.Name == null || d.Name.Trim('"') != field) continue;
                fileName = d.FileName == null ? null : d.FileName.Trim('"');
                return part.ReadAsByteArrayAsync().Result;
            }
            return null;
        }
    }
}
