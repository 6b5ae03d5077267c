// Stand-in for the Unity engine: WWW over HttpClient, reaching only hosts that GAME_HOSTS sends to this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// A GET (a POST when data is given) started at construction on a background task.
    /// `yield return www` in a coroutine: the scheduler polls keepWaiting, which waits for the reply,
    /// so the coroutine resumes on the next frame with the answer and game time does not run ahead of it.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly Task task;
        byte[] body = new byte[0];

        public string error { get; private set; }
        public string text => Encoding.UTF8.GetString(body);
        /// Upper-case header names, plus "STATUS" ("HTTP/1.1 200 OK"), as Unity gives them.
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
        public Texture2D texture => new Texture2D { name = "www" };
        internal bool keepWaiting => !task.Wait(TimeSpan.FromSeconds(20));

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            task = Task.Run(() => Send(url, postData, headers));
        }

        /// GAME_HOSTS is "host=127.0.0.1:port,..."; a listed host goes to its address over plain http,
        /// 127.0.0.1 and localhost as they are, any other host nowhere.
        static Uri Redirect(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var u)) return null;
            if (u.Host == "127.0.0.1" || u.Host == "localhost") return u;
            foreach (var pair in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && string.Equals(pair.Substring(0, eq).Trim(), u.Host, StringComparison.OrdinalIgnoreCase))
                    return new Uri("http://" + pair.Substring(eq + 1).Trim() + u.PathAndQuery);
            }
            return null;
        }

        async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Uri target = Redirect(url);
            if (target == null) { error = "host not reachable here"; return; }
            try
            {
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                if (postData != null) req.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (var h in headers)
                        if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var res = await client.SendAsync(req);
                var heads = new Dictionary<string, string> { ["STATUS"] = $"HTTP/{res.Version} {(int)res.StatusCode} {res.ReasonPhrase}" };
                foreach (var h in res.Headers) heads[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                foreach (var h in res.Content.Headers) heads[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                responseHeaders = heads;
                body = await res.Content.ReadAsByteArrayAsync();
                if (!res.IsSuccessStatusCode) error = $"{(int)res.StatusCode} {res.ReasonPhrase}";
            }
            catch (Exception e)
            {
                error = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
        }
    }
}
