// Stand-in for the Unity engine (UnityEngine.Networking and WWW): web requests read file:// URLs from disk; others ask the host's handler, else HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<(string name, byte[] data, string file, string mime)> parts = new List<(string, byte[], string, string)>();
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            parts.Add((fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
        }
        internal HttpContent Content()
        {
            var m = new MultipartFormDataContent();
            foreach (var p in parts)
            {
                var c = new ByteArrayContent(p.data);
                c.Headers.TryAddWithoutValidation("Content-Type", p.mime);
                m.Add(c, p.name, p.file);
            }
            return m;
        }
    }

    internal static class Web
    {
        static HttpClient client;
        // (status code, body, error or null), fetched when the request's frame comes.
        internal static (long, byte[], string) Fetch(string url, string method, HttpContent body, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    string path = new Uri(url).LocalPath;
                    return File.Exists(path) ? (200L, File.ReadAllBytes(path), (string)null) : (0L, new byte[0], "Cannot open file " + path);
                }
                var req = new HttpRequestMessage(new HttpMethod(method), url) { Content = body };
                foreach (var h in headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                // The request is sent and its body read synchronously, inside the frame on which
                // the operation finishes, so that frame stalls. Unity runs web requests in the
                // background over several frames.
                var resp = Host.WebHandler?.Invoke(req) ?? (client ?? (client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })).Send(req);
                var bytes = resp.Content?.ReadAsByteArrayAsync().Result ?? new byte[0];
                return ((long)resp.StatusCode, bytes, resp.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase);
            }
            catch (Exception e) { return (0L, new byte[0], (e.InnerException ?? e).Message); }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly AsyncOperation op;
        byte[] data = new byte[0];
        string err;
        public WWW(string url)
        {
            op = new AsyncOperation().Schedule(() => (_, data, err) = Web.Fetch(url, "GET", null, new Dictionary<string, string>()));
        }
        public string error { get { return err; } }
        public byte[] bytes { get { return data; } }
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(data); return t; } }
        public override bool keepWaiting { get { return !op.isDone; } }
        // A finished fetch holds nothing open.
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] bytes = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly HttpContent body;
        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public string error { get; private set; }

        UnityWebRequest(string url, string method, HttpContent body) { this.url = url; this.method = method; this.body = body; }
        public static UnityWebRequest Post(string uri, WWWForm formData) { return new UnityWebRequest(uri, "POST", formData.Content()); }
        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public AsyncOperation SendWebRequest()
        {
            // A second call schedules a second fetch in this stub, while Unity refuses to send a
            // request that has already been sent.
            return new AsyncOperation().Schedule(() =>
            {
                var (_, data, err) = Web.Fetch(url, method, body, headers);
                error = err; downloadHandler.bytes = data;
            });
        }
        [Obsolete("Use SendWebRequest.")]
        public AsyncOperation Send() { return SendWebRequest(); }
        public void Dispose() { body?.Dispose(); }
    }
}
