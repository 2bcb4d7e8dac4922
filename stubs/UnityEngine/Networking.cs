// Stand-in for Unity's web requests (WWW, WWWForm, UnityEngine.Networking.UnityWebRequest) over real HTTP
// with System.Net.Http, and for JsonUtility (Unity's field rules, parsing handed to System.Text.Json).
// The stand-in's network is this machine: a request to any other host fails as an unreachable host does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<(string name, string value)> fields = new List<(string, string)>();
        internal readonly List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();
        public void AddField(string fieldName, string value) => fields.Add((fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => fields.Add((fieldName, i.ToString(CultureInfo.InvariantCulture)));
        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, "file.dat", null);
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => AddBinaryData(fieldName, contents, fileName, null);
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) => files.Add((fieldName, contents ?? new byte[0], fileName, mimeType ?? "application/octet-stream"));
        /// <summary>
        /// The headers always come back as a new empty dictionary in this stub, unlike Unity, where
        /// WWWForm.headers carries the Content-Type that matches the form's encoding.
        /// </summary>
        public Dictionary<string, string> headers => new Dictionary<string, string>();

        internal HttpContent ToContent()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.name, f.value)));
            var m = new MultipartFormDataContent();
            foreach (var f in fields) m.Add(new StringContent(f.value), f.name);
            foreach (var f in files)
            {
                var c = new ByteArrayContent(f.data);
                c.Headers.ContentType = MediaTypeHeaderValue.Parse(f.mime);
                m.Add(c, f.name, f.file);
            }
            return m;
        }
        public byte[] data => ToContent().ReadAsByteArrayAsync().Result;
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;
        public WWW(string url) { request = UnityWebRequest.Get(url); request.SendWebRequest(); }
        public WWW(string url, WWWForm form) { request = UnityWebRequest.Post(url, form); request.SendWebRequest(); }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            request = new UnityWebRequest(url, postData == null ? "GET" : "POST") { uploadHandler = postData == null ? null : new UploadHandlerRaw(postData), downloadHandler = new DownloadHandlerBuffer() };
            if (headers != null) foreach (var h in headers) request.SetRequestHeader(h.Key, h.Value);
            request.SendWebRequest();
        }
        public override bool keepWaiting => !request.isDone;
        public string url => request.url;
        public bool isDone => request.isDone;
        /// <summary>
        /// Progress here is only 0 until the request is done and then 1, unlike Unity, which
        /// reports partial progress while the download runs.
        /// </summary>
        public float progress => request.isDone ? 1 : 0;
        public string error => request.error;
        public string text => request.downloadHandler.text;
        public byte[] bytes => request.downloadHandler.data;
        public Dictionary<string, string> responseHeaders => request.responseHeaders;
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        /// <summary>
        /// The clip here holds no decoded audio; it is a new AudioClip named after the URL, and the
        /// overloads below ignore their threeD, stream and type arguments, unlike Unity, which
        /// builds the clip from the downloaded bytes.
        /// </summary>
        public AudioClip GetAudioClip() => new AudioClip { name = url };
        public AudioClip GetAudioClip(bool threeD) => GetAudioClip();
        public AudioClip GetAudioClip(bool threeD, bool stream) => GetAudioClip();
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType type) => GetAudioClip();
        public AssetBundle assetBundle => AssetBundle.LoadFromMemory(bytes);
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);
        public void Dispose() => request.Dispose();
    }

    public enum AudioType { UNKNOWN = 0, ACC = 1, MPEG = 13, OGGVORBIS = 14, WAV = 20 }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true });
            if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
            var obj = Activator.CreateInstance(type, true);
            ReadInto(doc.RootElement, obj, 0);
            return obj;
        }

        static bool IsList(Type t) => t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static Type ElementOf(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
        static bool Serializable(Type t) => t != typeof(object) && (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || IsList(t) && !IsList(ElementOf(t)) && Serializable(ElementOf(t))
            || !t.IsAbstract && !typeof(IDictionary).IsAssignableFrom(t) && (t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace == "UnityEngine" && t.IsValueType));

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            if (depth < 10)
                foreach (var f in Members.Serialized(obj.GetType()))
                {
                    if (!Serializable(f.FieldType) || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    var v = f.GetValue(obj);
                    if (v == null && !f.FieldType.IsValueType && !typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        if (f.FieldType == typeof(string)) v = "";
                        else if (IsList(f.FieldType)) v = Array.CreateInstance(ElementOf(f.FieldType), 0);
                        else v = Activator.CreateInstance(f.FieldType, true);
                    }
                    w.WritePropertyName(f.Name);
                    WriteValue(w, v, depth + 1);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, int depth)
        {
            switch (v)
            {
                case null: w.WriteStartObject(); w.WriteNumber("instanceID", 0); w.WriteEndObject(); break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                case Enum e: w.WriteNumberValue(Convert.ToInt64(e)); break;
                case float f: w.WriteRawValue(float.IsFinite(f) ? f.ToString("R", CultureInfo.InvariantCulture) : "0"); break;
                case double d: w.WriteRawValue(double.IsFinite(d) ? d.ToString("R", CultureInfo.InvariantCulture) : "0"); break;
                case Object o: w.WriteStartObject(); w.WriteNumber("instanceID", o.GetInstanceID()); w.WriteEndObject(); break;
                case IList list when IsList(v.GetType()):
                    w.WriteStartArray();
                    foreach (var e in list) WriteValue(w, e ?? (ElementOf(v.GetType()) == typeof(string) ? "" : null), depth + 1);
                    w.WriteEndArray(); break;
                default:
                    if (v.GetType().IsPrimitive) w.WriteRawValue(Convert.ToString(v, CultureInfo.InvariantCulture));
                    else WriteObject(w, v, depth);
                    break;
            }
        }

        static void ReadInto(JsonElement e, object obj, int depth)
        {
            if (e.ValueKind != JsonValueKind.Object || depth > 10) return;
            foreach (var f in Members.Serialized(obj.GetType()))
            {
                if (!e.TryGetProperty(f.Name, out var p) || !Serializable(f.FieldType) || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                if (TryRead(p, f.FieldType, f.GetValue(obj), depth, out var v)) f.SetValue(obj, v);
            }
        }

        static bool TryRead(JsonElement p, Type t, object existing, int depth, out object value)
        {
            value = null;
            try
            {
                if (t == typeof(string))
                {
                    value = p.ValueKind == JsonValueKind.String ? p.GetString() : p.ValueKind == JsonValueKind.Null ? "" : p.GetRawText();
                    return true;
                }
                if (t == typeof(bool)) { value = p.ValueKind == JsonValueKind.True || p.ValueKind == JsonValueKind.Number && p.GetDouble() != 0; return p.ValueKind != JsonValueKind.String; }
                if (t.IsEnum || t.IsPrimitive)
                {
                    string raw = p.ValueKind == JsonValueKind.String ? p.GetString() : p.GetRawText();
                    if (!double.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return false;
                    value = t.IsEnum ? Enum.ToObject(t, (long)d) : t == typeof(float) ? (float)d : t == typeof(double) ? d : Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture);
                    return true;
                }
                if (IsList(t))
                {
                    if (p.ValueKind != JsonValueKind.Array) return false;
                    var et = ElementOf(t);
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                    foreach (var item in p.EnumerateArray())
                        if (TryRead(item, et, null, depth + 1, out var iv)) list.Add(iv);
                        else list.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
                    if (!t.IsArray) { value = list; return true; }
                    var arr = Array.CreateInstance(et, list.Count);
                    list.CopyTo(arr, 0);
                    value = arr; return true;
                }
                if (p.ValueKind != JsonValueKind.Object) return false;
                var obj = existing ?? Activator.CreateInstance(t, true);
                ReadInto(p, obj, depth + 1);
                value = obj;
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException || ex is OverflowException) { return false; }
        }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        internal byte[] payload;
        public byte[] data => payload;
        public string contentType { get; set; }
        /// <summary>
        /// Disposing here does nothing, unlike Unity, where disposing an upload handler frees its
        /// native buffer.
        /// </summary>
        public void Dispose() { }
    }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { payload = data; } }

    public class DownloadHandler : IDisposable
    {
        internal byte[] received;
        public bool isDone { get; internal set; }
        public byte[] data => received;
        public virtual string text => received == null ? null : Encoding.UTF8.GetString(received).TrimStart('\uFEFF');
        public void Dispose() { }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        /// <summary>
        /// The readable flag is ignored in this stub, unlike Unity, where it decides whether the
        /// downloaded texture's pixels stay readable from script.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(received); return t; } }
        public static Texture2D GetContent(UnityWebRequest www) => ((DownloadHandlerTexture)www.downloadHandler).texture;
    }
    public class DownloadHandlerAudioClip : DownloadHandler
    {
        readonly string url;
        /// <summary>
        /// The audio type is ignored and no audio is decoded; the clip returned below is only a new
        /// AudioClip named after the URL, unlike Unity, which decodes the received bytes.
        /// </summary>
        public DownloadHandlerAudioClip(string url, AudioType type) { this.url = url; }
        public AudioClip audioClip => new AudioClip { name = url };
        public static AudioClip GetContent(UnityWebRequest www) => ((DownloadHandlerAudioClip)www.downloadHandler).audioClip;
    }
    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        /// <summary>
        /// The URL and CRC are both ignored here, so no checksum is ever checked, unlike Unity,
        /// which fails the bundle load when a non-zero CRC does not match.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint crc) { }
        public AssetBundle assetBundle => AssetBundle.LoadFromMemory(received);
        public static AssetBundle GetContent(UnityWebRequest www) => ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle;
    }
    public class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;
        public DownloadHandlerFile(string path) { this.path = path; }
        internal void Save() { if (received != null) File.WriteAllBytes(path, received); }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { public UnityWebRequest webRequest { get; internal set; } }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbDELETE = "DELETE", kHttpVerbHEAD = "HEAD";
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(60) };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        internal HttpContent content;
        volatile bool done;
        bool sent;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public string url { get; set; }
        public Uri uri { get => new Uri(url); set => url = value.ToString(); }
        public string method { get; set; } = "GET";
        public int timeout { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone => done;
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public bool isError => isNetworkError;
        /// <summary>
        /// This stub never reports DataProcessingError, unlike Unity, which gives it when the
        /// download handler fails to process the received data.
        /// </summary>
        public Result result => !done ? Result.InProgress : isNetworkError ? Result.ConnectionError : isHttpError ? Result.ProtocolError : Result.Success;
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        public float downloadProgress => done ? 1 : 0;
        internal Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        public static UnityWebRequest Post(string uri, WWWForm form) => new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer(), content = form?.ToContent() };
        public static UnityWebRequest Post(string uri, string postData) => new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer(), content = new StringContent(postData ?? "", Encoding.UTF8, "application/x-www-form-urlencoded") };
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields) => new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer(), content = new FormUrlEncodedContent(formFields) };
        public static UnityWebRequest Put(string uri, string body) => Put(uri, Encoding.UTF8.GetBytes(body ?? ""));
        public static UnityWebRequest Put(string uri, byte[] body) => new UnityWebRequest(uri, "PUT") { downloadHandler = new DownloadHandlerBuffer(), uploadHandler = new UploadHandlerRaw(body) };
        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, "DELETE") { downloadHandler = new DownloadHandlerBuffer() };
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation Send() => SendWebRequest();
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            op.done = () => done;
            // A second send here quietly returns a fresh operation for the same request, unlike
            // Unity, which throws InvalidOperationException when a request that was already sent
            // is sent again.
            if (sent) return op;
            sent = true;
            downloadHandler = downloadHandler ?? new DownloadHandlerBuffer();
            System.Threading.Interlocked.Increment(ref Engine.pendingRequests);
            Task.Run(Run);
            return op;
        }

        async Task Run()
        {
            try
            {
                // As Unity's, a request for a path on this machine reads the file.
                if (url != null && Path.IsPathRooted(url) && !url.Contains("://")) url = "file://" + url;
                if (url != null && url.StartsWith("file://"))
                {
                    var path = Uri.UnescapeDataString(url.Substring(7));
                    if (File.Exists(path)) { downloadHandler.received = File.ReadAllBytes(path); responseCode = 200; }
                    else { isNetworkError = true; error = "Cannot connect to destination host"; }
                    return;
                }
                var uri = new Uri(url.Contains("://") ? url : "http://" + url);
                if (!uri.IsLoopback) throw new HttpRequestException("this machine only");
                var msg = new HttpRequestMessage(new HttpMethod(method), uri);
                if (uploadHandler?.payload != null)
                {
                    msg.Content = new ByteArrayContent(uploadHandler.payload);
                    if (uploadHandler.contentType != null) msg.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(uploadHandler.contentType);
                }
                else if (content != null) msg.Content = content;
                foreach (var h in headers)
                    if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    {
                        msg.Content = msg.Content ?? new ByteArrayContent(new byte[0]);
                        msg.Content.Headers.Remove(h.Key);
                        msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                // A timeout of 0 means 30 seconds here, unlike Unity, where 0 means the request
                // never times out.
                using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 30));
                using var resp = await client.SendAsync(msg, cts.Token);
                responseCode = (long)resp.StatusCode;
                foreach (var h in resp.Headers.Concat(resp.Content.Headers)) responseHeaders[h.Key] = string.Join(",", h.Value);
                downloadHandler.received = await resp.Content.ReadAsByteArrayAsync();
                if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
                if (downloadHandler is DownloadHandlerFile f) f.Save();
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
            finally
            {
                downloadHandler.isDone = true;
                done = true;
                System.Threading.Interlocked.Decrement(ref Engine.pendingRequests);
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where it aborts a running request and
        /// disposes the attached upload and download handlers.
        /// </summary>
        public void Dispose() { }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerTexture() };
        /// <summary>
        /// The nonReadable argument is ignored here, unlike Unity, where it makes the returned
        /// texture's pixels unreadable from script.
        /// </summary>
        public static UnityWebRequest GetTexture(string uri, bool nonReadable) => GetTexture(uri);
    }
    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType type) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAudioClip(uri, type) };
    }
}
