// Part of the stand-in for the game's server: the report service under /admin (Version.xml's
// OtherServerPath and OtherServerDomainPath). JSON bodies, a "Token" header with the report token,
// replies {code, msg, info} with code "0" = ok. Reports keep the scores the client sent; shareStatus and
// paymentStatus stay 0 until the share or payment callback sets them; a sent report is printed.
using System.Globalization;
using System.Text.Json.Nodes;

namespace Server;

public static class Reports
{
    // The score names the client sends and the preview's fields for them.
    static readonly (string Dimension, string Field)[] Fields =
    {
        ("计算力", "jslScore"), ("想象力", "xxlScore"), ("思维力", "swlScore"), ("语言力", "yylScore"), ("记忆力", "jylScore"), ("观察力", "gclScore"),
        ("操作技能", "czScore"), ("情绪智力", "qxScore"), ("注意稳定性", "zywdxScore"), ("注意广度", "zygdScore"), ("注意分配", "zyfpScore"), ("注意转移", "zyzyScore"),
    };
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Map(Dictionary<string, Func<Req, Reply>> r)
    {
        r["/admin/user/login"] = Login;
        r["/admin/eva/create"] = q => With(q, () => Create(q));
        r["/admin/eva/get_preview_info"] = Preview;
        r["/admin/eva/query-by-user"] = q => With(q, () => QueryByUser(q));
        r["/admin/eva/evaluate_share_callback"] = q => With(q, () =>
        {
            var rep = Find(q["code"]);
            if (rep == null) return Api.ReportErr("1", "报告不存在");
            rep.ShareStatus = q.Int("shareStatus", 0);
            Console.WriteLine($"[report] {rep.Code} shareStatus = {rep.ShareStatus}");
            return Api.ReportOk(new { code = rep.Code });
        });
        r["/admin/eva/generate_evaluate_order"] = q => With(q, () =>
        {
            var rep = Find(q["code"]);
            if (rep == null) return Api.ReportErr("1", "报告不存在");
            var order = new ReportOrder { OrderId = "EO" + DateTime.Now.ToString("yyyyMMddHHmmss") + Store.NewId(), Code = rep.Code, Price = Store.Str(Store.App, "reportPrice") };
            Store.ReportOrders.Add(order);
            return Api.ReportOk(new { orderId = order.OrderId, price = order.Price });
        });
        r["/admin/eva/evaluate_payment_callback"] = q => With(q, () =>
        {
            var order = Store.ReportOrders.FirstOrDefault(o => o.OrderId == q["orderid"]);
            if (order == null) return Api.ReportErr("1", "订单不存在");
            order.PaymentStatus = q.Int("paymentStatus", 0);
            var rep = Find(order.Code);
            if (order.PaymentStatus == 1) rep.PaymentStatus = 1;
            Console.WriteLine($"[report] order {order.OrderId} for {rep.Code}: paymentStatus = {order.PaymentStatus} (as the client sent it)");
            return Api.ReportOk(new string[0]);
        });
        r["/admin/eva/send_evaluate"] = Send;
    }

    static Report Find(string code) => Store.Reports.FirstOrDefault(x => x.Code == code);

    static Reply With(Req q, Func<Reply> f) =>
        Store.ReportTokens.ContainsKey(q.Raw.Headers["Token"] ?? "") ? f() : Api.ReportErr(Codes.TokenExpired, "token失效", 401);

    static Reply Login(Req q)
    {
        var u = Store.App["reportUsers"].AsArray().FirstOrDefault(x => Store.Str(x, "phone") == q["phone"] && Store.Str(x, "password") == q["password"]);
        if (u == null) return Api.ReportErr("1", "账号或密码错误");
        string token = Store.NewToken();
        Store.ReportTokens[token] = (int)u["id"];
        return Api.ReportOk(new
        {
            id = (int)u["id"], roleCode = Store.Str(u, "roleCode"), nickname = Store.Str(u, "nickname"), headPortrait = "", phone = Store.Str(u, "phone"),
            token, childrenList = new object[0],
        });
    }

    static Reply Create(Req q)
    {
        if (q.Json?["list"] is not JsonArray list || list.Count == 0) return Api.ReportErr("1", "评分列表不能为空");
        var rep = new Report
        {
            Code = "EVA" + DateTime.Now.ToString("yyyyMMdd") + Store.NewId(), Type = q["type"] == "" ? "test" : q["type"], UserId = q["userId"], ChildId = q["childId"],
            ChildName = q["childName"], ChildBirthday = q["childBirthday"], ChildSex = q.Int("childSex", 0), InsertTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
        };
        foreach (var e in list)
            if (float.TryParse(e?["score"]?.ToString(), NumberStyles.Float, Inv, out float score))
                rep.Scores.Add((Store.Str(e, "dimensionOne"), float.IsFinite(score) ? score : 0));
        Store.Reports.Add(rep);
        Console.WriteLine($"[report] created {rep.Code} for child {rep.ChildName} ({rep.Scores.Count} scores)");
        return Api.ReportOk(new { code = rep.Code });
    }

    static float ScoreOf(Report rep, string dimension) => rep.Scores.Where(s => s.Dimension == dimension).Select(s => s.Score).DefaultIfEmpty(0).Last();

    // get_preview_info?code=: the report's scores by field, with its share and payment state.
    static Reply Preview(Req q)
    {
        var rep = Find(q["code"]);
        if (rep == null) return Api.ReportErr("1", "报告不存在");
        var info = new JsonObject
        {
            ["title"] = rep.ChildName + "的能力评估报告",
            ["previewInfo"] = $"认知活动综合特征 {ScoreOf(rep, "认知活动综合特征"):0.##}，注意力综合特征 {ScoreOf(rep, "注意力综合特征"):0.##}",
        };
        foreach (var (dimension, field) in Fields) info[field] = ScoreOf(rep, dimension);
        info["shareStatus"] = rep.ShareStatus;
        info["paymentStatus"] = rep.PaymentStatus;
        info["validation"] = rep.Scores.Count > 0 ? 1 : 0;
        return Api.ReportOk(info);
    }

    static string Level(float score) => score >= 90 ? "优秀" : score >= 75 ? "良好" : score >= 60 ? "合格" : "需要关注";

    static int Age(string birthday) =>
        DateTime.TryParse(birthday, Inv, DateTimeStyles.None, out var b) ? DateTime.Today.Year - b.Year - (DateTime.Today.DayOfYear < b.DayOfYear ? 1 : 0) : 0;

    static int Num(string s) => int.TryParse(s, out int v) ? v : 0;

    // query-by-user: a page (pageNumber from 0) of the user's reports, oldest first.
    static Reply QueryByUser(Req q)
    {
        var all = Store.Reports.Where(x => x.UserId == q["userId"]).ToList();
        int pageSize = q.Int("pageSize", 10), pageNumber = Math.Max(0, q.Int("pageNumber", 0));
        var (items, _, size, pages) = Api.Page(all, pageNumber + 1, pageSize);
        var member = Store.Members.FirstOrDefault(m => m.Id == q["userId"]);
        var list = items.Select(rep => new
        {
            children = new
            {
                age = Age(rep.ChildBirthday), ageGroup = Age(rep.ChildBirthday) < 7 ? "7岁以下" : "7岁及以上", birthday = rep.ChildBirthday, id = Num(rep.ChildId), idNumber = "",
                insertTime = rep.InsertTime, isDel = 0, name = rep.ChildName, remark = "", sex = rep.ChildSex, updateTime = rep.InsertTime, userId = Num(rep.UserId), wxUserId = 0,
            },
            code = rep.Code, insertTime = rep.InsertTime, isDel = 0,
            list = rep.Scores.Select((s, i) => new
            {
                index = i, id = (i + 1).ToString(), name = s.Dimension, description = "", code = rep.Code, dimensionOne = s.Dimension, evaluate = Level(s.Score),
                insertTime = rep.InsertTime, isDel = "0", level = Level(s.Score), remark = "", ruleId = "", score = s.Score.ToString("0.##", Inv), sort = (i + 1).ToString(),
                suggest = "", updateTime = rep.InsertTime,
            }).ToList(),
            readStatus = 0, remark = "", status = 1, type = rep.Type, updateTime = rep.InsertTime,
            user = new
            {
                headPortrait = "", id = Num(rep.UserId), insertTime = member?.RegisterTime ?? "", isDel = 0, nickName = member?.NickName ?? "", password = "",
                phone = member?.MobileNumber ?? "", remark = "", roleCode = "member", salt = "", updateTime = member?.RegisterTime ?? "",
            },
            userAge = Age(rep.ChildBirthday), userId = Num(rep.UserId), userName = member?.NickName ?? "",
        }).ToList();
        return Api.ReportOk(new
        {
            pager = new { first = pageNumber == 0, last = pageNumber + 1 >= pages, pageCount = pages, pageNumber, pageSize = size, recordCount = all.Count, start = pageNumber * size },
            list,
        });
    }

    // send_evaluate?address=&code=&nickName=: "sends" the report by printing the mail.
    static Reply Send(Req q)
    {
        var rep = Find(q["code"]);
        if (rep == null) return Api.ReportErr("1", "报告不存在");
        if (!q["address"].Contains('@')) return Api.ReportErr("1", "邮箱地址不正确");
        Console.WriteLine($"[mail] to: {q["address"]}");
        Console.WriteLine($"[mail] subject: {q["nickName"]}的能力评估报告 ({rep.Code})");
        foreach (var s in rep.Scores) Console.WriteLine($"[mail]   {s.Dimension}: {s.Score:0.##} ({Level(s.Score)})");
        Console.WriteLine("[mail] end");
        return Api.ReportOk(new { code = rep.Code }, "发送成功");
    }
}
