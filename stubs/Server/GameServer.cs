// Stands in for the game's version/time server and its game server (purchase payloads, cloud saves, coupons, notices).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Server
{
    /// <summary>
    /// Plain HTTP on 127.0.0.1. State (payloads, saves, used coupons) is kept in server_state.json under
    /// GAME_SERVER_PATH, read at construction and written after each change, so it outlives a run;
    /// coupons, notices and version thresholds come from server_data.json beside the assembly.
    /// </summary>
    public class GameServer
    {
        /// <summary>Host names of the game's URLs that this server answers for.</summary>
        public static readonly string[] Hosts = { "version.host.example", "gm.backup.example", "game.server.example" };

        // Detail codes of a failed answer.
        const int DETAIL_BAD_REQUEST = 1;
        const int DETAIL_UNKNOWN = 2;
        const int DETAIL_USED = 5;

        // Plain UTF-8 and \" escapes, which any JSON reader takes.
        static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        readonly object gate = new object();
        readonly JsonObject data;
        readonly string statePath = StatePath();
        readonly State state;
        readonly TimeSpan clockOffset = ClockOffset();
        TcpListener listener;
        Thread thread;

        public GameServer()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "server_data.json");
            // The file opens with a comment line.
            data = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }) as JsonObject : null;
            if (data == null)
            {
                Console.Error.WriteLine("GameServer: no server_data.json at " + path + "; no coupons or notices");
                data = new JsonObject();
            }
            state = File.Exists(statePath) ? JsonSerializer.Deserialize<State>(File.ReadAllText(statePath)) : new State();
        }

        /// <summary>What the server keeps between runs.</summary>
        class State
        {
            /// <summary>Issued payload -> already redeemed.</summary>
            public Dictionary<string, bool> payloads { get; set; } = new Dictionary<string, bool>();
            public Dictionary<string, string> saves { get; set; } = new Dictionary<string, string>();
            /// <summary>"user\ncode" of each coupon used.</summary>
            public HashSet<string> usedCoupons { get; set; } = new HashSet<string>();
        }

        /// <summary>GAME_SERVER_PATH if set, else ~/.local/share/idle-fishing-server, beside the game's default save folder.</summary>
        internal static string StatePath()
        {
            string dir = Environment.GetEnvironmentVariable("GAME_SERVER_PATH");
            if (string.IsNullOrEmpty(dir))
                dir = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "idle-fishing-server");
            return Path.Combine(dir, "server_state.json");
        }

        /// <summary>GAME_SERVER_TIME, a UTC date and time, sets the clock, which runs on from there; unset, the clock is this machine's.</summary>
        static TimeSpan ClockOffset()
        {
            string time = Environment.GetEnvironmentVariable("GAME_SERVER_TIME");
            if (string.IsNullOrEmpty(time)) return TimeSpan.Zero;
            return DateTimeOffset.Parse(time, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal) - DateTimeOffset.UtcNow;
        }

        void Keep()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(statePath));
            File.WriteAllText(statePath, JsonSerializer.Serialize(state, JsonOut));
        }

        /// <summary>Binds a free loopback port and answers on it until Stop.</summary>
        public int Start()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            thread = new Thread(Accept) { IsBackground = true, Name = "GameServer" };
            thread.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            l?.Stop();
        }

        void Accept()
        {
            while (true)
            {
                var l = listener;
                if (l == null) return;
                TcpClient client;
                try { client = l.AcceptTcpClient(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    string method, path, body;
                    if (!ReadRequest(stream, out method, out path, out body)) return;
                    int status;
                    string answer = Answer(method, path, body, out status);
                    byte[] payload = Encoding.UTF8.GetBytes(answer);
                    string head = "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : status == 404 ? "Not Found" : "Bad Request") + "\r\n"
                        + "Content-Type: " + (answer.StartsWith("{") ? "application/json" : "text/plain") + "; charset=utf-8\r\n"
                        + "Content-Length: " + payload.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(payload, 0, payload.Length);
                    stream.Flush();
                }
                catch (IOException) { }
                catch (SocketException) { }
            }
        }

        static bool ReadRequest(Stream stream, out string method, out string path, out string body)
        {
            method = path = body = null;
            var head = new MemoryStream();
            int last4 = 0, b;
            // Headers end at the first blank line (CR LF CR LF).
            while (last4 != 0x0D0A0D0A && (b = stream.ReadByte()) >= 0)
            {
                head.WriteByte((byte)b);
                last4 = (last4 << 8) | b;
            }
            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
            string[] first = lines[0].Split(' ');
            if (first.Length < 2) return false;
            method = first[0];
            path = first[1];
            // An absolute-form target (proxy style) is cut down to its path.
            if (path.StartsWith("http://") || path.StartsWith("https://")) path = new Uri(path).PathAndQuery;
            int q = path.IndexOf('?');
            if (q >= 0) path = path.Substring(0, q);
            int length = 0;
            foreach (string line in lines)
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    int.TryParse(line.Substring(15).Trim(), out length);
            byte[] buffer = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(buffer, read, length - read);
                if (n <= 0) break;
                read += n;
            }
            body = Encoding.UTF8.GetString(buffer, 0, read);
            return true;
        }

        string Answer(string method, string path, string body, out int status)
        {
            status = 200;
            string[] parts = path.Trim('/').Split('/');
            string last = parts[parts.Length - 1];

            // addon_www: /ocn/google/<version>.php and /google/<version>.php
            if (last.EndsWith(".php") && parts.Length >= 2 && parts[parts.Length - 2] == "google")
                return VersionAnswer(last.Substring(0, last.Length - 4));

            JsonObject request = null;
            try { request = JsonNode.Parse(string.IsNullOrEmpty(body) ? "{}" : body) as JsonObject; }
            catch (Exception) { }
            if (method != "POST" || request == null)
            {
                status = 400;
                return "bad request";
            }

            lock (gate)
            {
                switch (last)
                {
                    case "getGooglePayLoad": return IssuePayload(request, out status);
                    case "verifyGooglePayLoad": return VerifyPayload(request);
                    case "saveCloud": return SaveCloud(request);
                    case "loadCloud": return LoadCloud(request);
                    case "useCoupon": return UseCoupon(request);
                    case "getNotice": return (data["notice"] ?? new JsonObject()).ToJsonString(JsonOut);
                }
            }
            status = 404;
            return "unknown api " + last;
        }

        /// <summary>"unix time/update state": 2 below the required version, 1 below the latest, else 0.</summary>
        string VersionAnswer(string versionText)
        {
            double version;
            double.TryParse(versionText, NumberStyles.Float, CultureInfo.InvariantCulture, out version);
            double required = Number(data["version"]?["required"]);
            double latest = Number(data["version"]?["latest"]);
            int state = version < required ? 2 : version < latest ? 1 : 0;
            return (DateTimeOffset.UtcNow + clockOffset).ToUnixTimeSeconds() + "/" + state;
        }

        string IssuePayload(JsonObject request, out int status)
        {
            string user = Text(request["userId"]);
            string item = Text(request["itemId"]);
            status = 200;
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(item))
            {
                status = 400;
                return "userId and itemId needed";
            }
            string payload = user + ":" + item + ":" + Guid.NewGuid().ToString("N");
            state.payloads[payload] = false;
            Keep();
            return new JsonObject { ["developerPayLoad"] = payload }.ToJsonString(JsonOut);
        }

        string VerifyPayload(JsonObject request)
        {
            JsonNode purchase = request["purchaseData"];
            string payload = purchase == null ? null : FindPayload(purchase);
            if (payload == null) return Fail(DETAIL_BAD_REQUEST);
            bool used;
            if (!state.payloads.TryGetValue(payload, out used)) return Fail(DETAIL_UNKNOWN);
            if (used) return Fail(DETAIL_USED);
            state.payloads[payload] = true;
            Keep();
            return new JsonObject { ["success"] = true }.ToJsonString(JsonOut);
        }

        /// <summary>The store's purchase data carries the payload under "developerPayload" (any casing, any depth).</summary>
        static string FindPayload(JsonNode node)
        {
            if (node is JsonObject obj)
            {
                foreach (var pair in obj)
                    if (pair.Key.Equals("developerPayload", StringComparison.OrdinalIgnoreCase) && pair.Value is JsonValue)
                        return Text(pair.Value);
                foreach (var pair in obj)
                {
                    string found = pair.Value == null ? null : FindPayload(pair.Value);
                    if (found != null) return found;
                }
            }
            else if (node is JsonArray array)
            {
                foreach (var element in array)
                {
                    string found = element == null ? null : FindPayload(element);
                    if (found != null) return found;
                }
            }
            return null;
        }

        string SaveCloud(JsonObject request)
        {
            string user = Text(request["userId"]);
            string save = Text(request["data"]);
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(save)) return Fail(DETAIL_BAD_REQUEST);
            state.saves[user] = save;
            Keep();
            return new JsonObject { ["success"] = true }.ToJsonString(JsonOut);
        }

        string LoadCloud(JsonObject request)
        {
            string user = Text(request["userId"]);
            if (string.IsNullOrEmpty(user)) return Fail(DETAIL_BAD_REQUEST);
            string save;
            if (!state.saves.TryGetValue(user, out save)) return Fail(DETAIL_UNKNOWN);
            return new JsonObject { ["success"] = true, ["data"] = save }.ToJsonString(JsonOut);
        }

        string UseCoupon(JsonObject request)
        {
            string user = Text(request["userId"]);
            string code = Text(request["code"]);
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(code)) return Fail(DETAIL_BAD_REQUEST);
            code = code.Trim().ToUpperInvariant();
            JsonObject coupon = data["coupons"]?[code] as JsonObject;
            if (coupon == null) return Fail(DETAIL_UNKNOWN);
            if (!state.usedCoupons.Add(user + "\n" + code)) return Fail(DETAIL_USED);
            Keep();
            return new JsonObject
            {
                ["success"] = true,
                ["reward"] = coupon["reward"]?.DeepClone(),
                ["info"] = coupon["info"]?.DeepClone(),
            }.ToJsonString(JsonOut);
        }

        static string Fail(int detail)
        {
            return new JsonObject { ["success"] = false, ["detail"] = detail }.ToJsonString(JsonOut);
        }

        static string Text(JsonNode node)
        {
            if (node == null) return null;
            if (node is JsonValue value)
            {
                string s;
                if (value.TryGetValue(out s)) return s;
            }
            return node.ToJsonString(JsonOut);
        }

        static double Number(JsonNode node)
        {
            if (node == null) return 0;
            string text = Text(node);
            double d;
            double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            return d;
        }
    }
}
