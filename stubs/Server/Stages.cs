// Part of the stand-in for the game's server: stages (pull, find, add, modify, level upload), scoring,
// rank and the report figures (/report/getReportResult).
//
// Scoring rule (/gameresults/calculateScore, choice and drag levels):
//   accuracy   = successClick / (successClick + errorClick)            (0 when both are 0)
//   completion = min(1, successClick / correctAnswerCount)             (correctAnswerCount 0: 1 if successClick > 0, else 0)
//   timeFactor = min(1, gameTime / finishedTime)                       (1 when either is 0 or less: not measured)
//   penalty    = min(10, punishmentTime)                               (a point a second of punishment, at most 10)
//   score      = round(60 * accuracy + 30 * completion + 10 * timeFactor - penalty), kept within 0..100
// /gameresults/calScore (line levels, score types 8 and 9) takes the same formula with, from lineParameters:
//   accuracy   = the mean over the lines of correctPointCount / totalPointCount (0 for a line with no points)
//   completion = the share of lines with correctPointCount == totalPointCount > 0
// The score type sent ("type") is stored with the result but does not change the rule.
//
// Tests: a test batch draws the untested test stages (canTest "1") of every target, in target order, up
// to "size"; the target sent is not used for tests, so that one batch gives the report all its targets.
// A batch not yet finished is handed back as it is (finished "1" on the stages done), on any day. A new
// batch can start once a day: "103035" when the child's last batch was started today and is finished,
// "103034" when no untested stage is left. resultsId "test-<batch>" tells the scoring call the result
// belongs to that batch; results of other calls count as training.
//
// Rank: a child's score is the sum over stages of its best score (all modes; of one target for the
// target ranking); children with no result are not ranked.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server;

public static class Stages
{
    static readonly string[] TargetOrder = { "M", "I", "C", "L", "T", "O", "TS", "YZ", "SX" };
    static readonly string[] StageKeys = { "stageId", "name", "target", "problem", "chooseWay", "type", "difficulty", "state", "gameLength",
        "punishmentGameLength", "maxError", "suitablAge", "canTest", "code", "configUrl", "configoldUrl", "schoolAges", "psychologicalRate",
        "attentionRate", "resultsId", "finished", "sort", "batchesNumber", "standardGameLength" };
    static readonly string[] IntKeys = { "gameLength", "punishmentGameLength", "maxError", "suitablAge", "standardGameLength" };
    static readonly (string Name, string Code)[] ReportTargets =
        { ("计算力", "C"), ("操作技能", "CZ"), ("想象力", "I"), ("语言力", "L"), ("记忆力", "M"), ("观察力", "O"), ("情绪智力", "QX"), ("思维力", "T") };
    static readonly string[] Labels = { "ZYWDX", "ZYGD", "ZYZY", "ZYFP", "JZX", "YYZY", "ZYXZX" };
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Map(Dictionary<string, Func<Req, Reply>> r)
    {
        r["/gamestage/pull"] = Pull;
        r["/gamestage/find"] = q => Store.Stage(q["id"]) is JsonObject s ? Api.Ok(Info(s, "0", "", "")) : Api.Err(Codes.NotFound, "关卡不存在");
        r["/gamestage/add"] = q => Members.With(q, m => Save(q, m, null));
        r["/gamestage/modify"] = q => Members.With(q, m => Save(q, m, q["id"]));
        r["/gamestage/addAttachment"] = AddAttachment;
        r["/gameresults/calculateScore"] = q => Score(q, false);
        r["/gameresults/calScore"] = q => Score(q, true);
        r["/report/getHomePageRanking"] = q => Members.With(q, m => Api.Ok(RankList("")));
        r["/report/getTargetRanking"] = q => Members.With(q, m => Api.Ok(RankList(q["target"])));
        r["/report/mineRanking"] = q => Members.With(q, m => MineRanking(q["childId"], q["target"]));
        r["/report/getReportResult"] = q => Members.With(q, m => ReportResult(q, m));
    }

    // The client's StageInfo: the stage's fields with this child's finished flag, results id and batch.
    static JsonObject Info(JsonObject s, string finished, string resultsId, string batch)
    {
        var o = new JsonObject();
        foreach (var k in StageKeys)
            o[k] = k switch
            {
                "configUrl" => Store.Abs(Store.Str(s, k)),
                "configoldUrl" => "",
                "finished" => finished,
                "resultsId" => resultsId,
                "batchesNumber" => batch,
                _ => Store.Str(s, k),
            };
        return o;
    }

    static int TargetIndex(JsonObject s) => Array.IndexOf(TargetOrder, Store.Str(s, "target")) is var i and >= 0 ? i : TargetOrder.Length;

    static int Sort(JsonObject s) => int.TryParse(Store.Str(s, "sort"), out int v) ? v : int.MaxValue;

    static bool Done(Batch b, string stageId) => Store.Results.Any(r => r.ChildId == b.ChildId && r.Mode == 0 && r.Batch == b.Number && r.StageId == stageId);

    static Reply Pull(Req q) => Members.With(q, m =>
    {
        var child = m.Child;
        if (child == null || q["childId"] != child.Id) return Api.Err(Codes.NoChild, "请先填写孩子信息");
        int size = q.Int("size", 100);
        if (q.Int("trainingMode", 1) != 0)
            return Api.Ok(Store.Stages.Where(s => Store.Str(s, "target") == q["target"]).OrderBy(Sort).Take(size)
                .Select(s => Info(s, "0", "", "")).ToList());

        var last = Store.Batches.LastOrDefault(b => b.ChildId == child.Id);
        if (last == null || last.StageIds.All(id => Done(last, id)))
        {
            if (last != null && last.Date == DateTime.Today) return Api.Err(Codes.TestedToday, "今天已经使用过测试机会");
            var untested = Store.Stages.Where(s => Store.Str(s, "canTest") == "1"
                    && !Store.Results.Any(r => r.ChildId == child.Id && r.Mode == 0 && r.StageId == Store.Str(s, "stageId")))
                .OrderBy(TargetIndex).ThenBy(Sort).Take(size).ToList();
            if (untested.Count == 0) return Api.Err(Codes.NoTestsLeft, "您已经没有更多的测试机会");
            last = new Batch { ChildId = child.Id, Number = Store.Batches.Count(b => b.ChildId == child.Id) + 1, Date = DateTime.Today };
            last.StageIds.AddRange(untested.Select(s => Store.Str(s, "stageId")));
            Store.Batches.Add(last);
        }
        string n = last.Number.ToString();
        return Api.Ok(last.StageIds.Select(id => Info(Store.Stage(id), Done(last, id) ? "1" : "0", "test-" + n, n)).ToList());
    });

    // The editor's publish (ProduceOrderPage): a stage from its fields. SaveThemePage's form (path, no
    // target) saves a theme of the member's instead.
    static Reply Save(Req q, Member m, string id)
    {
        if (q.Has("path") && !q.Has("target")) return Planner.SaveTheme(q, m, id);
        JsonObject s = null;
        if (id != null && (s = Store.Stage(id)) == null) return Api.Err(Codes.NotFound, "关卡不存在");
        if (id == null && (q["name"] == "" || q["configUrl"] == "")) return Api.Err(Codes.BadField, "名称和关卡文件不能为空");
        if (q.Has("type") && q["type"] is not ("choice" or "drag" or "line")) return Api.Err(Codes.BadField, "关卡类型须为choice、drag或line");
        foreach (var k in IntKeys)
            if ((id == null || q.Has(k)) && !int.TryParse(q[k], out _)) return Api.Err(Codes.BadField, k + "须为整数");
        if (s == null)
        {
            s = new JsonObject { ["stageId"] = Store.NewId(), ["sort"] = (Store.Stages.Count + 1).ToString() };
            Store.Stages.Add(s);
        }
        foreach (var k in StageKeys.Concat(new[] { "label", "schoolAgeLabel" }))
            if (q.Has(k) && k is not ("stageId" or "sort" or "finished" or "resultsId" or "batchesNumber" or "configoldUrl"))
                s[k == "schoolAgeLabel" ? "schoolAges" : k] = q[k];
        return Api.Ok(Store.Str(s, "stageId"), id == null ? "添加成功" : "修改成功");
    }

    // A level file (ThemeData JSON) from the editor, kept and served back at its configUrl. The client reads
    // the reply only on HTTP 200 and shows the body of any other, so a refusal comes with an HTTP error.
    static Reply AddAttachment(Req q)
    {
        if (Store.MemberByToken(q.Token) == null) return Api.TokenExpired() with { Status = 401 };
        if (!q.Files.TryGetValue("resource", out var file)) return Api.Err(Codes.BadField, "缺少关卡文件resource") with { Status = 400 };
        try { if (JsonNode.Parse(file.Data) is not JsonObject) throw new JsonException(); }
        catch (JsonException) { return Api.Err(Codes.BadField, "关卡文件不是JSON对象") with { Status = 400 }; }
        return Api.Uploaded(file, Store.Keep($"/files/uploads/stage_{Store.NewId()}.json", file));
    }

    static Reply Score(Req q, bool lines) => Members.With(q, m =>
    {
        var child = m.Child;
        if (child == null || q["childId"] != child.Id) return Api.Err(Codes.NoChild, "请先填写孩子信息");
        var stage = Store.Stage(q["gameStageId"]);
        if (stage == null) return Api.Err(Codes.NotFound, "关卡不存在");
        float F(string k) => float.TryParse(q[k], NumberStyles.Float, Inv, out float v) ? v : 0;
        float success = F("successClick"), error = F("errorClick"), accuracy, completion;
        if (lines)
        {
            var list = new List<(float correct, float total)>();
            try
            {
                if (JsonNode.Parse(q["lineParameters"]) is JsonArray a)
                    foreach (var l in a) list.Add(((float?)l?["correctPointCount"] ?? 0, (float?)l?["totalPointCount"] ?? 0));
            }
            catch (Exception e) when (e is JsonException or FormatException or InvalidOperationException) { return Api.Err(Codes.BadField, "lineParameters不是JSON数组"); }
            accuracy = list.Count == 0 ? 0 : list.Average(l => l.total > 0 ? Math.Min(1, l.correct / l.total) : 0);
            completion = list.Count == 0 ? 0 : list.Count(l => l.total > 0 && l.correct >= l.total) / (float)list.Count;
        }
        else
        {
            float answers = F("correctAnswerCount");
            accuracy = success + error > 0 ? success / (success + error) : 0;
            completion = answers > 0 ? Math.Min(1, success / answers) : success > 0 ? 1 : 0;
        }
        float finished = F("finishedTime"), gameTime = F("gameTime");
        float timeFactor = finished > 0 && gameTime > 0 ? Math.Min(1, gameTime / finished) : 1;
        float penalty = Math.Min(10, Math.Max(0, F("punishmentTime")));
        int score = (int)Math.Clamp(Math.Round(60 * accuracy + 30 * completion + 10 * timeFactor - penalty), 0, 100);

        var result = new Result { ChildId = child.Id, StageId = q["gameStageId"], Target = Store.Str(stage, "target"), Type = q["type"], Mode = 1, Score = score, Time = DateTime.Now };
        string rid = q["id"];
        if (rid.StartsWith("test-") && int.TryParse(rid[5..], out int n)
            && Store.Batches.Any(b => b.ChildId == child.Id && b.Number == n && b.StageIds.Contains(result.StageId)))
            (result.Mode, result.Batch) = (0, n);
        Store.Results.Add(result);
        return Api.Ok(new { score }, "成功");
    });

    // Children by their rank score, best first.
    static List<(Child child, float score)> Ranking(string target) =>
        Store.Results.Where(r => target == "" || r.Target == target)
            .GroupBy(r => r.ChildId)
            .Select(g => (child: Store.ChildById(g.Key), score: (float)g.GroupBy(r => r.StageId).Sum(s => s.Max(r => r.Score))))
            .Where(x => x.child != null)
            .OrderByDescending(x => x.score).ThenBy(x => x.child.Id).ToList();

    static object RankItem(Child c, float score, int rank) => new
    {
        childId = c.Id, nickName = c.NickName, score = score.ToString("0.##", Inv), ranking = rank.ToString(), headPortrait = Store.Abs(c.HeadPortrait),
    };

    static object RankList(string target)
    {
        var all = Ranking(target);
        var list = all.Take(50).Select((x, i) => RankItem(x.child, x.score, i + 1)).ToList();
        return new
        {
            list, total = all.Count, size = list.Count, pageNum = 1, pageSize = 50, pages = 1, startRow = list.Count > 0 ? 1 : 0, endRow = list.Count,
            firstPage = 1, lastPage = 1, prePage = 0, nextPage = 0, isFirstPage = true, isLastPage = true, hasPreviousPage = false, hasNextPage = false,
            navigatePages = 8, navigatepageNums = new[] { 1 },
        };
    }

    static Reply MineRanking(string childId, string target)
    {
        var child = Store.ChildById(childId);
        if (child == null) return Api.Err(Codes.NotFound, "孩子不存在");
        var all = Ranking(target);
        int i = all.FindIndex(x => x.child.Id == childId);
        return i < 0
            ? Api.Ok(new { childId, nickName = child.NickName, score = "0", ranking = "", headPortrait = Store.Abs(child.HeadPortrait) })
            : Api.Ok(RankItem(child, all[i].score, i + 1));
    }

    // Weights by code from a rate JSON ([{"name":"C","per":20},...]); the editor may store it quoted.
    static Dictionary<string, float> Weights(string json)
    {
        var w = new Dictionary<string, float>();
        try
        {
            var node = JsonNode.Parse(json.Replace("\\\"", "\"").Trim('"'));
            foreach (var e in node as JsonArray ?? new JsonArray())
                if ((string)e?["name"] is string name && float.TryParse(e["per"]?.ToString(), NumberStyles.Float, Inv, out float per) && per > 0) w[name] = per;
        }
        catch (Exception e) when (e is JsonException or InvalidOperationException or ArgumentException) { }
        return w;
    }

    static string Avg(IEnumerable<(float score, float weight)> xs)
    {
        var l = xs.Where(x => x.weight > 0).ToList();
        return (l.Count == 0 ? 0 : l.Sum(x => x.score * x.weight) / l.Sum(x => x.weight)).ToString("F2", Inv);
    }

    // The 8 report targets' averages (each stage's result weighted by its psychologicalRate; a stage
    // with no rate counts for its own target) and the 7 attention labels' (weighted by attentionRate),
    // from the child's latest result of each stage in the batch (tests) or of the target (training).
    static Reply ReportResult(Req q, Member m)
    {
        var child = m.Child;
        if (child == null) return Api.Err(Codes.NoChild, "请先填写孩子信息");
        var mine = Store.Results.Where(r => r.ChildId == child.Id).ToList();
        if (q.Int("trainingMode", 0) == 0)
        {
            int batch = q.Int("batchesNumber", mine.Where(r => r.Mode == 0).Select(r => r.Batch).DefaultIfEmpty(0).Max());
            mine = mine.Where(r => r.Mode == 0 && r.Batch == batch).ToList();
        }
        else mine = mine.Where(r => r.Mode == 1 && (q["target"] == "" || r.Target == q["target"])).ToList();
        var latest = mine.GroupBy(r => r.StageId).Select(g => g.OrderBy(r => r.Time).Last()).ToList();
        if (latest.Count == 0) return Api.Err(Codes.NotFound, "没有找到测试结果");

        var rows = latest.Select(r =>
        {
            var s = Store.Stage(r.StageId);
            var pw = Weights(Store.Str(s, "psychologicalRate"));
            if (pw.Count == 0) pw[r.Target] = 100;
            return (score: (float)r.Score, pw, aw: Weights(Store.Str(s, "attentionRate")));
        }).ToList();
        var targets = ReportTargets.Select(t => new
        {
            targetCode = t.Code,
            labelAvg = Labels.Select(l => Avg(rows.Where(x => x.pw.ContainsKey(t.Code)).Select(x => (x.score, x.aw.GetValueOrDefault(l))))).ToList(),
            stageAvg = Avg(rows.Select(x => (x.score, x.pw.GetValueOrDefault(t.Code)))),
        }).ToList();
        var measured = targets.Where(t => rows.Any(x => x.pw.ContainsKey(t.targetCode))).ToList();
        return Api.Ok(new
        {
            targets,
            labelAverage = Labels.Select(l => Avg(rows.Select(x => (x.score, x.aw.GetValueOrDefault(l))))).ToList(),
            dimensionalityAverage = (measured.Count == 0 ? 0 : measured.Average(t => float.Parse(t.stageAvg, Inv))).ToString("F2", Inv),
        });
    }
}
