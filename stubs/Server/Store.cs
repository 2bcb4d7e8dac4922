// Part of the stand-in for the game's server: the state it holds, in memory, seeded at start from the
// plain JSON files in data/ (nothing is written back; a restart starts from the seed again).
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server;

public class Member
{
    public string Id, Account, MobileNumber, Password, NickName, Sex, RegisterTime, AccountState, Pin, GameTime, UnlockTime, Mac;
    public Child Child;
}

public class Child
{
    public string Id, NickName, Birthday, Sex, HeadPortrait;
}

// A scored level: mode 0 test (with its batch number), 1 training.
public class Result
{
    public string ChildId, StageId, Target, Type;
    public int Mode, Batch, Score;
    public DateTime Time;
}

// A child's test batch: the stages drawn for it on the day it was started.
public class Batch
{
    public string ChildId;
    public int Number;
    public DateTime Date;
    public List<string> StageIds = new();
}

public class GoodsOrder
{
    public string OutTradeNo, MemberId, GoodsId, Ip, IpayResult, IpayAmount;
    public float TotalFee;
    public int Days;
    public bool Paid;
    public DateTime? PaidTime;
    public int? PaidDaysAgo; // seed orders: paid this many days before the server's start
    public DateTime Created;
}

public class Report
{
    public string Code, Type, UserId, ChildId, ChildName, ChildBirthday, InsertTime;
    public int ChildSex, ShareStatus, PaymentStatus;
    public List<(string Dimension, float Score)> Scores = new();
}

public class ReportOrder
{
    public string OrderId, Code, Price;
    public int PaymentStatus;
}

public static class Store
{
    public static readonly object Lock = new();
    public static string DataDir, BaseUrl;

    public static JsonObject App, Hotel;
    public static List<Member> Members;
    public static List<JsonObject> Stages, Goods, DataDict, Categories, Resources, Themes, HotelClassifies, HotelResources, Customers, HotelOrders;
    public static List<Result> Results;
    public static List<GoodsOrder> Orders;
    public static readonly List<Batch> Batches = new();
    public static readonly List<Report> Reports = new();
    public static readonly List<ReportOrder> ReportOrders = new();
    public static readonly Dictionary<string, string> Tokens = new();        // token -> member id
    public static readonly Dictionary<string, int> ReportTokens = new();     // report token -> report user id
    public static readonly Dictionary<string, (string Code, DateTime Until)> VerifyCodes = new(); // phone -> code
    public static readonly Dictionary<string, Upload> Uploads = new();       // "/files/uploads/..." -> file
    static int nextId = 5000;

    static readonly JsonSerializerOptions read = new() { PropertyNameCaseInsensitive = true, IncludeFields = true };

    public static void Load(string dataDir, string baseUrl)
    {
        DataDir = Path.GetFullPath(dataDir);
        BaseUrl = baseUrl;
        App = Node("app.json").AsObject();
        Members = JsonSerializer.Deserialize<List<Member>>(File.ReadAllText(Path.Combine(DataDir, "members.json")), read);
        Results = JsonSerializer.Deserialize<List<Result>>(File.ReadAllText(Path.Combine(DataDir, "results.json")), read);
        Stages = List(Node("stages.json"));
        Reports.AddRange(JsonSerializer.Deserialize<List<Report>>(File.ReadAllText(Path.Combine(DataDir, "reports.json")), read));
        foreach (var r in Results) r.Target = Str(Stage(r.StageId), "target");
        var goods = Node("goods.json");
        Goods = List(goods["goods"]);
        Orders = goods["orders"].Deserialize<List<GoodsOrder>>(read);
        foreach (var o in Orders.Where(o => o.PaidTime == null && o.PaidDaysAgo != null)) o.PaidTime = DateTime.Today.AddDays(-o.PaidDaysAgo.Value);
        DataDict = List(Node("datadict.json"));
        var editor = Node("editor.json");
        Categories = List(editor["categories"]);
        Resources = List(editor["resources"]);
        Themes = List(editor["themes"]);
        Hotel = Node("hotel.json").AsObject();
        HotelClassifies = List(Hotel["classifies"]);
        HotelResources = List(Hotel["resources"]);
        Customers = List(Hotel["customers"]);
        HotelOrders = List(Hotel["orders"]);
    }

    static JsonNode Node(string file) => JsonNode.Parse(File.ReadAllText(Path.Combine(DataDir, file)));

    static List<JsonObject> List(JsonNode array) => array.AsArray().Select(n => n.AsObject()).ToList();

    // A field of a seed record as text ("" when absent).
    public static string Str(JsonNode n, string key) => n?[key] switch { null => "", JsonValue v when v.GetValueKind() == JsonValueKind.String => v.GetValue<string>(), var v => v.ToJsonString() };

    // A path on this server ("/files/...") as a full address; comma lists item by item; others as they are.
    public static string Abs(string path) =>
        string.IsNullOrEmpty(path) ? "" : string.Join(",", path.Split(',').Select(p => p.StartsWith('/') ? BaseUrl + p : p));

    public static string NewId() => (++nextId).ToString();

    public static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

    public static Member MemberByToken(string token) =>
        token != null && Tokens.TryGetValue(token, out var id) ? Members.FirstOrDefault(m => m.Id == id) : null;

    public static Member MemberByPhone(string phone) =>
        string.IsNullOrEmpty(phone) ? null : Members.FirstOrDefault(m => m.MobileNumber == phone || m.Account == phone);

    public static JsonObject Stage(string id) => Stages.FirstOrDefault(s => Str(s, "stageId") == id);

    public static Child ChildById(string id) => Members.Select(m => m.Child).FirstOrDefault(c => c != null && c.Id == id);

    // A random 6-digit code for the phone, valid 10 minutes, printed where a user of the stand-in reads it.
    public static void SendVerifyCode(string phone, string purpose)
    {
        string code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
        VerifyCodes[phone] = (code, DateTime.Now.AddMinutes(10));
        Console.WriteLine($"[sms] verify code for {phone}: {code} ({purpose})");
    }

    // True when the code is the one issued for this phone (and still valid); it is then used up, unless only checked.
    public static bool UseVerifyCode(string phone, string code, bool checkOnly = false)
    {
        if (string.IsNullOrEmpty(phone) || !VerifyCodes.TryGetValue(phone, out var v) || v.Code != code || v.Until < DateTime.Now) return false;
        if (!checkOnly) VerifyCodes.Remove(phone);
        return true;
    }

    // An uploaded file kept in memory and served at path (under /files/uploads/).
    public static string Keep(string path, Upload file)
    {
        Uploads[path] = file with { Type = Program.MimeOf(path) };
        return path;
    }

    // VIP days left from the member's paid orders: each one adds its days after the end of the previous one.
    public static int VipDays(Member m)
    {
        DateTime end = DateTime.MinValue;
        foreach (var o in Orders.Where(o => o.MemberId == m.Id && o.Paid && o.PaidTime != null).OrderBy(o => o.PaidTime))
            end = (o.PaidTime.Value > end ? o.PaidTime.Value : end).AddDays(o.Days);
        return end > DateTime.Now ? (int)Math.Ceiling((end - DateTime.Now).TotalDays) : 0;
    }
}
