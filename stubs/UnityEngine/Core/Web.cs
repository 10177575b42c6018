// Stand-in for the Unity engine (UnityEngine.Networking and WWW): web requests read file:// URLs from disk; others ask the host's handler, else HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<(string name, byte[] data, string file, string mime)> parts = new List<(string, byte[], string, string)>();
        public void AddField(string fieldName, string value) { parts.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            parts.Add((fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
        }
        internal HttpContent Content()
        {
            if (parts.All(p => p.file == null))
                return new FormUrlEncodedContent(parts.Select(p => new KeyValuePair<string, string>(p.name, Encoding.UTF8.GetString(p.data))));
            var m = new MultipartFormDataContent();
            foreach (var p in parts)
            {
                var c = new ByteArrayContent(p.data);
                if (p.file != null) { c.Headers.TryAddWithoutValidation("Content-Type", p.mime); m.Add(c, p.name, p.file); }
                else m.Add(c, p.name);
            }
            return m;
        }
        public byte[] data { get { return Content().ReadAsByteArrayAsync().Result; } }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", Content().Headers.ContentType?.ToString() } }; } }
    }

    internal static class Web
    {
        static HttpClient client;
        // Returns (status code, body, error or null).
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
                var resp = Host.WebHandler?.Invoke(req);
                if (resp == null) resp = (client ?? (client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })).Send(req);
                var bytes = resp.Content?.ReadAsByteArrayAsync().Result ?? new byte[0];
                string err = resp.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                return ((long)resp.StatusCode, bytes, err);
            }
            catch (Exception e) { return (0L, new byte[0], (e.InnerException ?? e).Message); }
        }
        internal static Texture2D Texture(byte[] bytes)
        {
            var t = new Texture2D(2, 2);
            t.LoadImage(bytes);
            return t;
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly AsyncOperation op;
        byte[] data = new byte[0];
        string err;
        public string url { get; private set; }
        public WWW(string url) : this(url, "GET", null, new Dictionary<string, string>()) { }
        public WWW(string url, WWWForm form) : this(url, "POST", form.Content(), new Dictionary<string, string>()) { }
        public WWW(string url, byte[] postData) : this(url, "POST", new ByteArrayContent(postData ?? new byte[0]), new Dictionary<string, string>()) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, "POST", new ByteArrayContent(postData ?? new byte[0]), headers) { }
        WWW(string url, string method, HttpContent body, Dictionary<string, string> headers)
        {
            this.url = url;
            op = new AsyncOperation().Schedule(() => { long code; (code, data, err) = Web.Fetch(url, method, body, headers); });
        }
        public bool isDone { get { return op.isDone; } }
        public float progress { get { return op.progress; } }
        public string error { get { return err; } }
        public byte[] bytes { get { return data; } }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public Texture2D texture { get { return Web.Texture(data); } }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(data); }
        public override bool keepWaiting { get { return !op.isDone; } }
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes = new byte[0];
        public byte[] data { get { return bytes; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get { return Web.Texture(bytes); } }
        public static Texture2D GetContent(UnityWebRequest www) { return (www.downloadHandler as DownloadHandlerTexture)?.texture ?? Web.Texture(www.downloadHandler.data); }
    }

    public class UploadHandler : IDisposable
    {
        internal HttpContent content;
        public byte[] data { get { return content?.ReadAsByteArrayAsync().Result; } }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { content = new ByteArrayContent(data ?? new byte[0]); }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        UnityWebRequestAsyncOperation op;
        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get { return op != null && op.isDone; } }
        public bool isNetworkError { get { return isDone && error != null && responseCode == 0; } }
        public bool isHttpError { get { return isDone && responseCode >= 400; } }
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public int timeout { get; set; }
        public bool chunkedTransfer { get; set; }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandler { content = formData.Content() });
        }
        public static UnityWebRequest Post(string uri, string postData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandler { content = new StringContent(postData ?? "", Encoding.UTF8, "application/x-www-form-urlencoded") });
            return r;
        }
        public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, "PUT", new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, "DELETE", new DownloadHandlerBuffer(), null); }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }
        public string GetRequestHeader(string name) { return headers.TryGetValue(name, out var v) ? v : null; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            op = new UnityWebRequestAsyncOperation { webRequest = this };
            op.Schedule(() =>
            {
                var (code, data, err) = Web.Fetch(url, method ?? kHttpVerbGET, uploadHandler?.content, headers);
                responseCode = code; error = err;
                if (downloadHandler == null) downloadHandler = new DownloadHandlerBuffer();
                downloadHandler.bytes = data;
                downloadHandler.isDone = true;
            });
            return op;
        }
        [Obsolete("Use SendWebRequest.")]
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }
        public void Abort() { }
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }
}
