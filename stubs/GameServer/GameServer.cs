// Stand-in for the game's web server (SaveDataUser.php, PVPController.php, the online time and the geo lookup).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    /// <summary>
    /// A small HTTP server on 127.0.0.1 that answers the game's cloud save, PVP ranking, online time,
    /// geo lookup and image requests. Routes on the path only; records live in memory and, when a data
    /// file is set, in that one JSON file.
    /// </summary>
    public class GameServer
    {
        /// <summary>
        /// Opponent slots of the PVP hub (Dialog_PVP.infoOpponent).
        /// </summary>
        private const int CompetitorSlots = 3;

        private static readonly string[] PvpFields =
        {
            "idUser", "name", "avatar", "country", "power", "infoPlayer", "teamFormation", "pvpHistory", "rankReward",
            "timeZone", "competitor", "energy", "isBoss", "isBlock", "version"
        };

        private static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        private readonly object _lock = new object();
        private State _state = new State();
        private HttpListener _listener;

        /// <summary>
        /// Creates the server; records are loaded from and saved to <paramref name="dataFile"/>, or the
        /// file named by GAME_SERVER_DATA, when either is given.
        /// </summary>
        public GameServer(string dataFile = null)
        {
            DataFile = dataFile ?? Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
            if (!string.IsNullOrEmpty(DataFile) && File.Exists(DataFile))
            {
                _state = JsonConvert.DeserializeObject<State>(File.ReadAllText(DataFile));
            }
        }

        /// <summary>
        /// The JSON file the records are kept in; null or empty keeps them in memory only.
        /// </summary>
        public string DataFile { get; }

        /// <summary>
        /// The time the online-time URL answers and the reward day is counted by; null = the real clock.
        /// </summary>
        public DateTime? Now { get; set; }

        /// <summary>
        /// Geo lookup reply: country_code.
        /// </summary>
        public string CountryCode { get; set; } = "US";

        /// <summary>
        /// Geo lookup reply: country_name.
        /// </summary>
        public string CountryName { get; set; } = "United States";

        /// <summary>
        /// Geo lookup reply: time_zone.
        /// </summary>
        public string TimeZone { get; set; } = "America/New_York";

        private DateTime Clock => Now ?? DateTime.Now;

        /// <summary>
        /// Listens on 127.0.0.1 at <paramref name="port"/> (0 = a free port) and returns the base URL.
        /// </summary>
        public string Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            var listener = _listener;
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                    {
                        break;
                    }
                    _ = Task.Run(() => Handle(context));
                }
            });
            return "http://127.0.0.1:" + port;
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Stop()
        {
            _listener?.Close();
            _listener = null;
        }

        /// <summary>
        /// The save (DataJson of CreateUserData/SetUserData) stored for a user, or null.
        /// </summary>
        public string GetUserData(string userID)
        {
            return User(userID)?.DataJson;
        }

        /// <summary>
        /// The PVP data (DataJson of SetUserDataPVP) stored for a user, or null.
        /// </summary>
        public string GetUserDataPVP(string userID)
        {
            return User(userID)?.DataPVP;
        }

        /// <summary>
        /// The formation (DataJson of SetFormationPVP) stored for a user, or null.
        /// </summary>
        public string GetFormation(string userID)
        {
            return User(userID)?.Formation;
        }

        /// <summary>
        /// A user's PVP record as the server sends it (a PlayerInfomation object), or null.
        /// </summary>
        public string GetPVPRecord(string userID)
        {
            lock (_lock)
            {
                var ranked = Ranked();
                int index = ranked.FindIndex(p => p.fields["idUser"] == userID);
                return index < 0 ? null : Reply(ranked[index], index + 1).ToString(Formatting.None);
            }
        }

        /// <summary>
        /// The idUser of every PVP record, best rank first.
        /// </summary>
        public string[] GetRanking()
        {
            lock (_lock)
            {
                return Ranked().Select(p => p.fields["idUser"]).ToArray();
            }
        }

        private UserRecord User(string userID)
        {
            lock (_lock)
            {
                return _state.Users.GetValueOrDefault(userID);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            int status = 200;
            string type = "text/plain; charset=utf-8";
            byte[] body;
            try
            {
                string path = request.Url.AbsolutePath;
                var args = ParseArgs(request.Url.Query.TrimStart('?'));
                if (request.HttpMethod == "POST")
                {
                    using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
                    {
                        foreach (var pair in ParseArgs(reader.ReadToEnd()))
                        {
                            args[pair.Key] = pair.Value;
                        }
                    }
                }
                string text = null;
                if (path.EndsWith("/SaveDataUser.php"))
                {
                    text = SaveDataUser(args);
                }
                else if (path.EndsWith("/PVPController.php"))
                {
                    text = PVPController(args);
                }
                else if (path == "/json/" || path == "/json")
                {
                    type = "application/json; charset=utf-8";
                    text = GeoReply();
                }
                else if (path.EndsWith("/WVtxLy"))
                {
                    text = Clock.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                }
                if (text != null)
                {
                    body = Encoding.UTF8.GetBytes(text);
                }
                else if (path.EndsWith(".png") || path.Contains("/picture"))
                {
                    type = "image/png";
                    // Every image path gets the same PNG, whatever avatar or flag it names, while
                    // the real server sends the picture asked for.
                    body = Png;
                }
                else
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("Not Found");
                }
            }
            catch (Exception e)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(e.Message);
            }
            Console.WriteLine("[GameServer] " + request.HttpMethod + " " + request.RawUrl + " " + status);
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        private string SaveDataUser(Dictionary<string, string> args)
        {
            lock (_lock)
            {
                if (args.ContainsKey("GetUserData"))
                {
                    return GetUserData(args["userID"]) ?? "0";
                }
                if (args.ContainsKey("CreateUserPVPData"))
                {
                    var record = _state.Players.Find(p => p.fields["idUser"] == args["idUser"]);
                    if (record == null)
                    {
                        record = new PvpRecord { id = _state.NextId++ };
                        _state.Players.Add(record);
                    }
                    foreach (string field in PvpFields)
                    {
                        record.fields[field] = args.GetValueOrDefault(field, "");
                    }
                    Save();
                    return "OK";
                }
                string action = new[] { "CreateUserData", "SetUserData", "SetUserDataPVP", "SetFormationPVP" }
                    .FirstOrDefault(args.ContainsKey);
                if (action == null)
                {
                    return null;
                }
                string userID = args["userID"];
                if (!_state.Users.TryGetValue(userID, out var user))
                {
                    user = new UserRecord();
                    _state.Users[userID] = user;
                }
                user.VersionData = args.GetValueOrDefault("VersionData", "");
                var player = _state.Players.Find(p => p.fields["idUser"] == userID);
                switch (action)
                {
                    case "SetUserDataPVP":
                        user.DataPVP = args["DataJson"];
                        if (player != null)
                        {
                            player.fields["infoPlayer"] = user.DataPVP;
                        }
                        break;
                    case "SetFormationPVP":
                        user.Formation = args["DataJson"];
                        if (player != null)
                        {
                            player.fields["teamFormation"] = user.Formation;
                            if (args.ContainsKey("power"))
                            {
                                player.fields["power"] = args["power"];
                            }
                        }
                        break;
                    default:
                        user.DataJson = args["DataJson"];
                        break;
                }
                Save();
                return "OK";
            }
        }

        private string PVPController(Dictionary<string, string> args)
        {
            lock (_lock)
            {
                var ranked = Ranked();
                if (args.ContainsKey("GetTop"))
                {
                    int count = args.ContainsKey("count") ? int.Parse(args["count"]) : ranked.Count;
                    var top = ranked.Take(count).Select((p, i) => Reply(p, i + 1)).ToList();
                    return top.Count == 0 ? "0" : new JObject { ["topRank"] = new JArray(top) }.ToString(Formatting.None);
                }
                if (!args.ContainsKey("GetCompetitor") && !args.ContainsKey("GetUserPVP") && !args.ContainsKey("GetRewardUser"))
                {
                    return null;
                }
                int index = ranked.FindIndex(p => p.fields["idUser"] == args["userID"]);
                if (index < 0)
                {
                    return "0";
                }
                if (args.ContainsKey("GetUserPVP"))
                {
                    return new JArray(Reply(ranked[index], index + 1)).ToString(Formatting.None);
                }
                if (args.ContainsKey("GetCompetitor"))
                {
                    var near = Enumerable.Range(0, ranked.Count)
                        .Where(i => i != index)
                        .OrderBy(i => Math.Abs(i - index))
                        .ThenBy(i => i)
                        .Take(CompetitorSlots)
                        .OrderBy(i => i)
                        .Select(i => Reply(ranked[i], i + 1))
                        .ToList();
                    return near.Count == 0 ? "0" : new JArray(near).ToString(Formatting.None);
                }
                var record = ranked[index];
                if (record.rewardDay == Today())
                {
                    return "0";
                }
                record.rewardDay = Today();
                Save();
                return (index + 1).ToString(CultureInfo.InvariantCulture);
            }
        }

        private string GeoReply()
        {
            return new JObject
            {
                ["ip"] = "127.0.0.1",
                ["country_code"] = CountryCode,
                ["country_name"] = CountryName,
                ["region_code"] = "",
                ["region_name"] = "",
                ["city"] = "",
                ["zip_code"] = "",
                ["time_zone"] = TimeZone,
                ["latitude"] = "0",
                ["longitude"] = "0",
                ["metro_code"] = "0"
            }.ToString(Formatting.None);
        }

        /// <summary>
        /// A record as a PlayerInfomation object: infoPlayer (the prefs of the team's units, in the
        /// formation's order) and infoPVP nested, teamFormation as text, rankReward = the current rank,
        /// isReward "1" until the reward is claimed on the server's day.
        /// </summary>
        private JObject Reply(PvpRecord p, int rank)
        {
            string rankText = rank.ToString(CultureInfo.InvariantCulture);
            var reply = new JObject { ["id"] = p.id.ToString(CultureInfo.InvariantCulture), ["rank"] = rankText };
            foreach (var field in p.fields)
            {
                reply[field.Key] = field.Value;
            }
            reply["rankReward"] = rankText;
            JToken info = ParseJson(p.fields["infoPlayer"]);
            JToken team = ParseJson(p.fields["teamFormation"]);
            if (info is JObject player && team is JObject formation)
            {
                player["HeroPrefs"] = Team(player["HeroPrefs"], formation["heroFormation"]);
                player["SoldierPrefs"] = Team(player["SoldierPrefs"], formation["soldierFormation"]);
            }
            reply["infoPlayer"] = info;
            reply["infoPVP"] = team;
            reply["isReward"] = p.rewardDay == Today() ? "0" : "1";
            return reply;
        }

        private static JArray Team(JToken prefs, JToken members)
        {
            var units = new JArray();
            foreach (JToken member in members ?? new JArray())
            {
                JToken unit = prefs?.FirstOrDefault(u => (int)u["m_id"] == (int)member["m_ID"]);
                if (unit != null)
                {
                    units.Add(unit);
                }
            }
            return units;
        }

        private List<PvpRecord> Ranked()
        {
            return _state.Players
                .OrderByDescending(p => long.TryParse(p.fields["power"], out long power) ? power : 0)
                .ThenBy(p => p.id)
                .ToList();
        }

        private string Today()
        {
            return Clock.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private void Save()
        {
            if (!string.IsNullOrEmpty(DataFile))
            {
                File.WriteAllText(DataFile, JsonConvert.SerializeObject(_state, Formatting.Indented));
            }
        }

        private static JToken ParseJson(string json)
        {
            return string.IsNullOrEmpty(json) ? JValue.CreateNull() : JToken.Parse(json);
        }

        private static Dictionary<string, string> ParseArgs(string text)
        {
            var args = new Dictionary<string, string>();
            foreach (string part in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = part.IndexOf('=');
                string key = equals < 0 ? part : part.Substring(0, equals);
                string value = equals < 0 ? "" : part.Substring(equals + 1);
                args[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
            }
            return args;
        }

        private class State
        {
            public Dictionary<string, UserRecord> Users = new Dictionary<string, UserRecord>();
            public List<PvpRecord> Players = new List<PvpRecord>();
            public int NextId = 1;
        }

        private class UserRecord
        {
            public string DataJson;
            public string DataPVP;
            public string Formation;
            public string VersionData;
        }

        private class PvpRecord
        {
            public int id;
            public Dictionary<string, string> fields = new Dictionary<string, string>();
            public string rewardDay;
        }
    }
}
