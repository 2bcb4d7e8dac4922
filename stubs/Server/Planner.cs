// Part of the stand-in for the game's server: the level editor's calls (data dictionary, resource
// categories and pages, themes, thumbnails and theme files) and the hotel planner's (/marry/hotel/...),
// from the seed in data/editor.json and data/hotel.json and what the client adds.
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Server;

public static class Planner
{
    /// <summary>
    /// These fields are copied in when a customer is added, searched by keyword, and sent back by
    /// Customer.
    /// </summary>
    static readonly string[] CustomerKeys = { "customerName", "mobileNumber", "sex", "location", "bridegroomName", "brideName", "bridegroomMobileNumber",
        "brideMobileNumber", "weddingTime", "weddingBudget", "stewardName", "stewardMobileNumber", "hobby", "style", "tables", "lobby", "tablecloth",
        "chairCover", "napkin", "color" };
    /// <summary>
    /// These customer fields must each hold an 11-digit number beginning with 1 when a customer is
    /// added.
    /// </summary>
    static readonly string[] RequiredPhones = { "mobileNumber", "bridegroomMobileNumber", "brideMobileNumber", "stewardMobileNumber" };

    public static void Map(Dictionary<string, Func<Req, Reply>> r)
    {
        r["/dataDict/getAll"] = q => Api.Ok(Store.DataDict);
        r["/oss/getAllCategory"] = q => Api.Ok(Store.Categories);
        // Categories match by prefix, so "1" also lists resources in "10" or "1-2", and an empty
        // category lists all. The token is optional: without a member, VIP resources come back
        // with permission false.
        r["/oss/getResourceList"] = q => Api.Ok(ResourcePage(Store.Resources.Where(x => Store.Str(x, "category").StartsWith(q["category"])
            && (q["fileName"] == "" || Store.Str(x, "name").Contains(q["fileName"]) || Store.Str(x, "fileName").Contains(q["fileName"]))).ToList(),
            q.Int("pageNo", 1), q.Int("pageSize", 10), Store.MemberByToken(q.Token)));
        r["/marry/theme/pageList"] = q => Members.With(q, m =>
        {
            // With mine="1" only the member's own themes are listed, otherwise only themes with an
            // empty owner. Other members' themes never appear.
            var mine = Store.Themes.Where(t => q["mine"] == "1" ? Store.Str(t, "owner") == m.Id : Store.Str(t, "owner") == "")
                .Where(t => q["name"] == "" || Store.Str(t, "name").Contains(q["name"])).ToList();
            // Theme receives each item's position within the page, starting at 0, as its index.
            return Api.Ok(IntPage(mine, q.Int("pageNo", 1), q.Int("pageSize", 10), Theme));
        });
        r["/marry/theme/delete"] = q => Members.With(q, m =>
        {
            var t = Store.Themes.FirstOrDefault(x => Store.Str(x, "id") == q["themeId"]);
            if (t == null) return Api.Err(Codes.NotFound, "主题不存在");
            // A theme with an empty owner never matches a member's Id, so it cannot be deleted.
            if (Store.Str(t, "owner") != m.Id) return Api.Err(Codes.BadField, "只能删除自己的主题");
            Store.Themes.Remove(t);
            return Api.Ok(null, "删除成功");
        });
        r["/marry/resource/material/uploadThumbnail"] = q =>
        {
            // SaveThemePage's scene file comes here too: kept and served back at its configUrl, as a level's file is.
            if (q.Files.TryGetValue("themeFile", out var theme))
                return Api.Uploaded(theme, Store.Keep($"/files/uploads/theme_{Store.NewId()}.json", theme));
            // A themeFile is checked first and saved even when empty, while a thumbnail must be
            // present and non-empty.
            if (!q.Files.TryGetValue("thumbnailFile", out var file) || file.Data.Length == 0) return Api.Err(Codes.BadField, "缺少缩略图thumbnailFile");
            return Api.Uploaded(file, Store.Keep($"/files/uploads/thumb_{Store.NewId()}.png", file));
        };

        r["/marry/hotel/getBySelf"] = q => Members.With(q, m =>
        {
            // The hotel is cloned so that rewriting its picture to an absolute address leaves the
            // stored seed unchanged.
            var h = (JsonObject)Store.Hotel["hotel"].DeepClone();
            h["pictrues"] = Store.Abs(Store.Str(h, "pictrues"));
            return Api.Ok(h);
        });
        r["/marry/hotel/resource/classify/listByToken"] = q => Members.With(q, m => Api.Ok(Store.HotelClassifies));
        r["/marry/hotel/resource/pageListByToken"] = q => Members.With(q, m =>
        {
            var all = Store.HotelResources.Where(x => q["classifyId"] == "" || Store.Str(x, "classifyId") == q["classifyId"]).ToList();
            // The default page size is the whole filtered count, at least 1, so one page holds
            // every resource unless a size is asked for.
            return Api.Ok(StringPage(all, q.Int("pageNo", 1), q.Int("pageSize", Math.Max(all.Count, 1)), x =>
            {
                // Each item is cloned before its picture and video are made absolute, so the
                // stored resources are not changed.
                var o = (JsonObject)x.DeepClone();
                o["pictures"] = Store.Abs(Store.Str(o, "pictures"));
                o["video"] = Store.Abs(Store.Str(o, "video"));
                return o;
            }));
        });
        r["/marry/hotel/customer/addByToken"] = q => Members.With(q, m =>
        {
            foreach (var k in RequiredPhones)
                if (!Regex.IsMatch(q[k], @"^1\d{10}$")) return Api.Err(Codes.BadField, k + "须为11位手机号");
            var c = new JsonObject { ["id"] = Store.NewId(), ["owner"] = m.Id };
            // Every customer field is copied from the request, present or not.
            foreach (var k in CustomerKeys) c[k] = q[k];
            Store.Customers.Add(c);
            return Api.Ok(Store.Str(c, "id"), "添加成功");
        });
        r["/marry/hotel/customer/pageListByToken"] = q => Members.With(q, m =>
        {
            string key = q["keyWord"];
            // A member sees only their own customers. A keyword matches as a substring of any
            // customer field.
            var all = Store.Customers.Where(c => Store.Str(c, "owner") == m.Id && (key == "" || CustomerKeys.Any(k => Store.Str(c, k).Contains(key)))).ToList();
            return Api.Ok(StringPage(all, q.Int("pageNo", 1), q.Int("pageSize", 7), Customer));
        });
        r["/marry/hotel/order/pageListByToken"] = q => Members.With(q, m =>
        {
            string key = q["SearchText"];
            var all = Store.HotelOrders.Where(o => Store.Str(o, "owner") == m.Id
                && (key == "" || Store.Str(o, "orderNumber").Contains(key) || Store.Str(o, "salesStaff").Contains(key))).ToList();
            // Order ignores the position, so order items carry no index.
            return Api.Ok(IntPage(all, q.Int("pageNo", 1), q.Int("pageSize", 6), (o, i) => Order(o)));
        });
        // WebPath.GetDeleteOrderInfoPath is the server root itself.
        r["/"] = q => q.Method == "GET" && !q.Has("OrderNum")
            ? new Reply(200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("stand-in game server\n"))
            : Members.With(q, m =>
            {
                // Deletion needs the member's token and finds only that member's order with this
                // number.
                var o = MyOrder(m, q["OrderNum"]);
                if (o == null) return Api.Err(Codes.NotFound, "订单不存在");
                Store.HotelOrders.Remove(o);
                return Api.Ok(null, "删除成功");
            });
        r["/marry/hotel/order/createByToken"] = q => Members.With(q, m =>
        {
            if (q["OrderNum"] == "") return Api.Err(Codes.BadField, "订单号不能为空");
            var o = MyOrder(m, q["OrderNum"]);
            // An order number not yet known creates the order with zero prices and no customer,
            // theme or materials.
            if (o == null)
            {
                o = new JsonObject
                {
                    ["id"] = Store.NewId(), ["owner"] = m.Id, ["orderNumber"] = q["OrderNum"], ["salesStaff"] = m.NickName, ["orderPrice"] = "0",
                    ["preferentialPrice"] = "0", ["actualPrice"] = "0", ["createTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["takeEffectTime"] = "",
                    ["EndTime"] = "", ["customerId"] = "", ["themeId"] = "", ["materials"] = new JsonArray(),
                };
                Store.HotelOrders.Add(o);
            }
            // An order that already exists is only marked submitted again, with a new
            // takeEffectTime.
            o["status"] = "2";
            o["statusText"] = "已提交";
            o["takeEffectTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return Api.Ok(null, "提交成功");
        });
        r["/marry/hotel/order/getCustomerToOrder"] = q => Members.With(q, m =>
        {
            var o = MyOrder(m, q["orderNumber"]);
            // The customer is found through the order's customerId. A missing order or customer
            // gives the same NotFound reply.
            var c = o == null ? null : Store.Customers.FirstOrDefault(x => Store.Str(x, "id") == Store.Str(o, "customerId"));
            return c == null ? Api.Err(Codes.NotFound, "订单没有客户信息") : Api.Ok(Customer(c));
        });
        r["/marry/hotel/order/getThemeToOrder"] = q => Members.With(q, m =>
        {
            var o = MyOrder(m, q["orderNumber"]);
            var t = o == null ? null : Store.Themes.FirstOrDefault(x => Store.Str(x, "id") == Store.Str(o, "themeId"));
            return t == null ? Api.Err(Codes.NotFound, "订单没有主题") : Api.Ok(Theme(t, 0));
        });
        r["/marry/hotel/order/getMaterialToOrder"] = q => Members.With(q, m =>
        {
            var o = MyOrder(m, q["orderNumber"]);
            if (o == null) return Api.Err(Codes.NotFound, "订单不存在");
            // Material ids are compared as strings. An order without a materials array lists no
            // resources.
            var ids = (o["materials"] as JsonArray ?? new JsonArray()).Select(x => x.ToString()).ToHashSet();
            return Api.Ok(ResourcePage(Store.Resources.Where(x => ids.Contains(Store.Str(x, "id"))).ToList(), q.Int("pageNo", 1), q.Int("pageSize", 100), m));
        });
    }

    /// <summary>
    /// Orders are scoped to their owner, so another member's order with the same number is never
    /// found.
    /// </summary>
    static JsonObject MyOrder(Member m, string number) =>
        Store.HotelOrders.FirstOrDefault(o => Store.Str(o, "owner") == m.Id && Store.Str(o, "orderNumber") == number);

    // SaveThemePage's record (via /gamestage/add and /modify): a theme of the member's.
    public static Reply SaveTheme(Req q, Member m, string id)
    {
        // A given id must name a theme owned by this member, otherwise the reply is NotFound. A
        // null id always adds a new theme.
        var t = id == null ? null : Store.Themes.FirstOrDefault(x => Store.Str(x, "id") == id && Store.Str(x, "owner") == m.Id);
        if (id != null && t == null) return Api.Err(Codes.NotFound, "主题不存在");
        // A name is required only when adding. A modify may leave it out and keep the old one.
        if (t == null && q["name"] == "") return Api.Err(Codes.BadField, "主题名称不能为空");
        if (t == null)
        {
            t = new JsonObject { ["id"] = Store.NewId(), ["owner"] = m.Id, ["userName"] = m.NickName, ["createTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            Store.Themes.Add(t);
        }
        foreach (var k in new[] { "name", "thumbnail", "path", "description" })
            if (q.Has(k)) t[k] = q[k];
        return Api.Ok(Store.Str(t, "id"), id == null ? "添加成功" : "修改成功");
    }

    /// <summary>
    /// A theme with no owner is marked status "2" and a member's theme "1".
    /// </summary>
    static JsonObject Theme(JsonObject t, int index) => new()
    {
        ["index"] = index, ["id"] = Store.Str(t, "id"), ["name"] = Store.Str(t, "name"), ["description"] = Store.Str(t, "description"),
        ["thumbnail"] = Store.Abs(Store.Str(t, "thumbnail")), ["path"] = Store.Abs(Store.Str(t, "path")), ["userName"] = Store.Str(t, "userName"),
        ["status"] = Store.Str(t, "owner") == "" ? "2" : "1", ["createTime"] = Store.Str(t, "createTime"),
    };

    static JsonObject Customer(JsonObject c)
    {
        var o = new JsonObject { ["id"] = Store.Str(c, "id") };
        // Fields missing from the stored customer come back as whatever Store.Str gives for them.
        foreach (var k in CustomerKeys) o[k] = Store.Str(c, k);
        return o;
    }

    static JsonObject Order(JsonObject o)
    {
        var r = new JsonObject();
        foreach (var k in new[] { "id", "orderNumber", "salesStaff", "orderPrice", "preferentialPrice", "actualPrice", "status", "statusText", "createTime", "takeEffectTime", "EndTime" })
            r[k] = Store.Str(o, k);
        return r;
    }

    // The editor's theme pages and the planner's order pages (PageAnalysis): numbers as numbers.
    static object IntPage(List<JsonObject> all, int pageNo, int pageSize, Func<JsonObject, int, JsonObject> item)
    {
        // Rows count from 1. For example, page 3 of 23 themes at size 10 holds 3 items, with
        // startRow 21, endRow 23, rowCount 23.
        var (items, no, size, count) = Api.Page(all, pageNo, pageSize);
        return new
        {
            pageNo = no, pageSize = size, startRow = (no - 1) * size + 1, endRow = (no - 1) * size + items.Count, rowCount = all.Count, pageCount = count,
            data = items.Select(item).ToList(),
        };
    }

    // The planner's client pages and resource pages carry their numbers as strings.
    static object StringPage(List<JsonObject> all, int pageNo, int pageSize, Func<JsonObject, JsonObject> item)
    {
        var (items, no, size, count) = Api.Page(all, pageNo, pageSize);
        // The same paging as IntPage, but every number is sent as a string and no start or end row
        // is given.
        return new { pageNo = no.ToString(), pageCount = count.ToString(), rowCount = all.Count.ToString(), pageSize = size.ToString(), data = items.Select(item).ToList() };
    }

    // The editor's resource page (ResourcesAnalysis): a VIP resource is usable only by a VIP member.
    static object ResourcePage(List<JsonObject> all, int pageNo, int pageSize, Member m)
    {
        var (items, no, size, pages) = Api.Page(all, pageNo, pageSize);
        // A missing member, as with no token, is treated as not VIP.
        bool vip = m != null && Store.VipDays(m) > 0;
        var list = items.Select((x, i) =>
        {
            var o = (JsonObject)x.DeepClone();
            // The vip flag is taken out of the copy and replaced by permission.
            o.Remove("vip");
            // index counts across pages from 0, so page 2 at size 10 numbers its items 10 to 19.
            o["index"] = (no - 1) * size + i;
            o["thumbnail"] = Store.Abs(Store.Str(x, "thumbnail"));
            o["url"] = Store.Abs(Store.Str(x, "url"));
            // A resource with no vip flag, or one set to false, is usable by anyone, and a VIP
            // resource only by a VIP member.
            o["permission"] = x["vip"]?.GetValue<bool>() != true || vip;
            return o;
        }).ToList();
        // On an empty result, startRow is 0, lastPage is 1 and navigatepageNums is [1]. On the
        // last page, nextPage is 0 and hasNextPage is false.
        return new
        {
            list, total = all.Count, pages, pageNum = no, pageSize = size, size = list.Count, startRow = list.Count > 0 ? (no - 1) * size + 1 : 0,
            endRow = (no - 1) * size + list.Count, firstPage = 1, lastPage = Math.Max(pages, 1), prePage = Math.Max(no - 1, 0), nextPage = no < pages ? no + 1 : 0,
            isFirstPage = no == 1, isLastPage = no >= pages, hasPreviousPage = no > 1, hasNextPage = no < pages, navigatePages = 8,
            navigatepageNums = Enumerable.Range(1, Math.Max(pages, 1)).ToList(),
        };
    }
}
