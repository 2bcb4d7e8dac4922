// Part of the stand-in for the game's server: the HTTP listener, request parsing, replies, routing
// and the files under /files/. The main server answers at the root, the report service under /admin.
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace Server;

public static class Program
{
    static readonly Dictionary<string, Func<Req, Reply>> routes = new();

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort();
        Store.Load(Path.Combine(AppContext.BaseDirectory, "data"), $"http://127.0.0.1:{port}");
        Members.Map(routes);
        Stages.Map(routes);
        Reports.Map(routes);
        Shop.Map(routes);
        Planner.Map(routes);

        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        try { listener.Start(); }
        catch (HttpListenerException e)
        {
            Console.Error.WriteLine($"[server] cannot listen on 127.0.0.1:{port}: {e.Message}");
            Environment.Exit(1);
        }
        Console.WriteLine($"[server] listening on http://127.0.0.1:{port}/ (report service at /admin, files at /files/)");
        while (true)
        {
            var ctx = listener.GetContext();
            Task.Run(() => Handle(ctx));
        }
    }

    // ServerIP's port attribute in src/Resources/Version/Version.xml (copied beside the build).
    static int DefaultPort()
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Version.xml");
        var port = File.Exists(file) ? XDocument.Load(file).Root?.Element("ServerIP")?.Attribute("port")?.Value : null;
        return int.TryParse(port, out int p) ? p : 8082;
    }

    static void Handle(HttpListenerContext ctx)
    {
        Reply reply;
        try
        {
            var req = new Req(ctx.Request);
            if (req.Path.StartsWith("/files/")) reply = Files(req.Path);
            else if (routes.TryGetValue(req.Path.TrimEnd('/') == "" ? "/" : req.Path.TrimEnd('/'), out var handler))
                lock (Store.Lock) reply = handler(req);
            else reply = new Reply(404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("404 not found: " + req.Path));
        }
        catch (Exception e)
        {
            Console.WriteLine($"[server] {ctx.Request.Url}: {e}");
            reply = Api.Json(new { code = "500", message = "服务器错误: " + e.Message, data = (object)null }, 500);
        }
        var code = System.Text.RegularExpressions.Regex.Match(Encoding.UTF8.GetString(reply.Body, 0, Math.Min(reply.Body.Length, 200)), "\"code\":\"?([0-9]+)");
        if (!ctx.Request.Url.AbsolutePath.StartsWith("/files/"))
            Console.WriteLine($"[server] {ctx.Request.HttpMethod} {ctx.Request.Url.AbsolutePath} -> {reply.Status}" + (code.Success ? " code " + code.Groups[1].Value : ""));
        try
        {
            ctx.Response.StatusCode = reply.Status;
            ctx.Response.ContentType = reply.Type;
            ctx.Response.ContentLength64 = reply.Body.Length;
            ctx.Response.OutputStream.Write(reply.Body);
            ctx.Response.Close();
        }
        catch (Exception) { } // the client went away
    }

    // Files shipped under data/files/, then the ones uploaded since the start (kept in memory).
    // Level and theme JSON name this server as http://127.0.0.1:8082; on another port that is rewritten.
    static Reply Files(string path)
    {
        path = Uri.UnescapeDataString(path);
        if (Store.Uploads.TryGetValue(path, out var up)) return new Reply(200, up.Type, up.Data);
        string file = Path.GetFullPath(Path.Combine(Store.DataDir, path.TrimStart('/')));
        if (!file.StartsWith(Path.Combine(Store.DataDir, "files")) || !File.Exists(file))
            return new Reply(404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("404 not found: " + path));
        byte[] data = File.ReadAllBytes(file);
        if (file.EndsWith(".json") && Store.BaseUrl != "http://127.0.0.1:8082")
            data = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(data).Replace("http://127.0.0.1:8082/", Store.BaseUrl + "/"));
        return new Reply(200, MimeOf(file), data);
    }

    public static string MimeOf(string name) => Path.GetExtension(name).ToLowerInvariant() switch
    {
        ".json" => "application/json; charset=utf-8",
        ".png" => "image/png",
        ".jpg" or ".jpeg" => "image/jpeg",
        ".wav" => "audio/wav",
        ".ogg" => "audio/ogg",
        ".mp4" => "video/mp4",
        ".txt" or ".md" => "text/plain; charset=utf-8",
        _ => "application/octet-stream",
    };
}

public record Reply(int Status, string Type, byte[] Body);

public record Upload(string Name, string Type, byte[] Data);

// One request: its query, its form fields (url-encoded or multipart, with the files), or its JSON body.
public class Req
{
    public readonly string Path, Method;
    public readonly Dictionary<string, string> Query = new(), Form = new();
    public readonly Dictionary<string, Upload> Files = new();
    public readonly JsonObject Json;
    public readonly HttpListenerRequest Raw;

    public Req(HttpListenerRequest r)
    {
        Raw = r;
        Method = r.HttpMethod;
        Path = r.Url.AbsolutePath;
        ParsePairs(Utf8(r.Url.Query.TrimStart('?')), Query);
        if (!r.HasEntityBody) return;
        using var ms = new MemoryStream();
        r.InputStream.CopyTo(ms);
        byte[] body = ms.ToArray();
        string type = r.ContentType ?? "";
        if (type.StartsWith("multipart/form-data")) ParseMultipart(body, type);
        else if (type.StartsWith("application/json") || body.Length > 0 && body[0] == (byte)'{')
        {
            try { Json = JsonNode.Parse(body) as JsonObject; } catch (JsonException) { }
        }
        else ParsePairs(Encoding.UTF8.GetString(body), Form);
    }

    // A field from the form, else the query, else the JSON body; "" when absent.
    public string this[string key]
    {
        get
        {
            if (Form.TryGetValue(key, out var v) || Query.TryGetValue(key, out v)) return v;
            var n = Json?[key];
            return n == null ? "" : n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
        }
    }

    public bool Has(string key) => Form.ContainsKey(key) || Query.ContainsKey(key) || Json?[key] != null;

    public int Int(string key, int fallback) => int.TryParse(this[key], out int v) ? v : fallback;

    public string Token => Form.GetValueOrDefault("token") ?? Query.GetValueOrDefault("token") ?? Raw.Headers["Token"] ?? "";

    static void ParsePairs(string s, Dictionary<string, string> into)
    {
        foreach (var pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string k = Decode(eq < 0 ? pair : pair[..eq]), v = eq < 0 ? "" : Decode(pair[(eq + 1)..]);
            into[k] = v;
        }
    }

    // A query sent with raw UTF-8 bytes (not percent-encoded) arrives read as Latin-1; read it again.
    static string Utf8(string s) =>
        s.Any(c => c > 0x7f) && s.All(c => c <= 0xff) ? Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(s)) : s;

    static string Decode(string s)
    {
        try { return Uri.UnescapeDataString(s.Replace('+', ' ')); } catch (UriFormatException) { return s; }
    }

    void ParseMultipart(byte[] body, string type)
    {
        string boundary = type.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("boundary="))?[9..].Trim('"');
        if (string.IsNullOrEmpty(boundary)) return;
        byte[] marker = Encoding.ASCII.GetBytes("--" + boundary);
        int pos = IndexOf(body, marker, 0);
        while (pos >= 0)
        {
            int start = pos + marker.Length;
            if (start + 2 <= body.Length && body[start] == '-' && body[start + 1] == '-') break;
            start += 2; // CRLF after the boundary
            int next = IndexOf(body, marker, start);
            if (next < 0) break;
            int headEnd = IndexOf(body, "\r\n\r\n"u8.ToArray(), start);
            if (headEnd < 0 || headEnd > next) break;
            string head = Encoding.UTF8.GetString(body, start, headEnd - start);
            byte[] content = body[(headEnd + 4)..Math.Max(headEnd + 4, next - 2)];
            string disposition = head.Split("\r\n").FirstOrDefault(l => l.StartsWith("Content-Disposition", StringComparison.OrdinalIgnoreCase)) ?? "";
            string name = Attr(disposition, "name"), file = Attr(disposition, "filename");
            string ctype = head.Split("\r\n").FirstOrDefault(l => l.StartsWith("Content-Type", StringComparison.OrdinalIgnoreCase))?.Split(':', 2)[1].Trim();
            if (name != null)
            {
                if (file != null) Files[name] = new Upload(file, ctype ?? Program.MimeOf(file), content);
                else Form[name] = Encoding.UTF8.GetString(content);
            }
            pos = next;
        }
    }

    static string Attr(string header, string key)
    {
        foreach (var part in header.Split(';').Select(p => p.Trim()))
            if (part.StartsWith(key + "=")) return part[(key.Length + 1)..].Trim('"');
        return null;
    }

    static int IndexOf(byte[] data, byte[] what, int from)
    {
        for (int i = from; i <= data.Length - what.Length; i++)
        {
            int j = 0;
            while (j < what.Length && data[i + j] == what[j]) j++;
            if (j == what.Length) return i;
        }
        return -1;
    }
}

// Reply envelopes: the main server's {code, message, data} (code a string, "200" = ok) and the
// report service's {code, msg, info} (code "0" = ok).
public static class Api
{
    public static readonly JsonSerializerOptions Options = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, IncludeFields = true };

    public static Reply Json(object o, int status = 200) =>
        new(status, "application/json; charset=utf-8", JsonSerializer.SerializeToUtf8Bytes(o, Options));

    public static Reply Ok(object data, string message = "成功") => Json(new { code = "200", message, data });

    public static Reply Err(string code, string message) => Json(new { code, message, data = (object)null });

    public static Reply TokenExpired() => Err(Codes.TokenExpired, "token失效,请重新登录");

    // An uploaded file's reply (BackFileInfo): its name, its address here and its size.
    public static Reply Uploaded(Upload file, string path) => Ok(new { name = file.Name, configUrl = Store.Abs(path), volume = (float)file.Data.Length }, "上传成功");

    public static Reply ReportOk(object info, string msg = "success") => Json(new { code = "0", msg, info });

    public static Reply ReportErr(string code, string msg, int status = 200) => Json(new { code, msg, info = (object)null }, status);

    // A page of a list: the items on page pageNo (1-based; 0 or less is the first) of pageSize (10 when 0 or less).
    public static (List<T> items, int pageNo, int pageSize, int pageCount) Page<T>(IList<T> all, int pageNo, int pageSize)
    {
        if (pageSize <= 0) pageSize = 10;
        if (pageNo <= 0) pageNo = 1;
        int pageCount = (all.Count + pageSize - 1) / pageSize;
        return (all.Skip((pageNo - 1) * pageSize).Take(pageSize).ToList(), pageNo, pageSize, pageCount);
    }
}

// The reply codes the client knows (102002, 103029, 103034, 103035) and the stand-in's own.
public static class Codes
{
    public const string Ok = "200";
    public const string TokenExpired = "102002";
    public const string BadField = "103001";
    public const string BadVerifyCode = "103002";
    public const string AccountExists = "103003";
    public const string BadLogin = "103004";
    public const string PasswordsDiffer = "103005";
    public const string NoChild = "103006";
    public const string NoPin = "103029";
    public const string BadPin = "103030";
    public const string NoTestsLeft = "103034";
    public const string TestedToday = "103035";
    public const string NotFound = "104001";
}
