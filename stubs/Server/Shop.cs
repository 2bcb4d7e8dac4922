// Part of the stand-in for the game's server: goods and membership orders. Billing answers unpaid:
// an order is made unpaid and nothing here marks it paid (only seed orders can be paid); /goods/ipay
// records what the client sent. VIP days come from paid orders (Store.VipDays).
using System.Text.Json.Nodes;

namespace Server;

public static class Shop
{
    public static void Map(Dictionary<string, Func<Req, Reply>> r)
    {
        r["/goods/getSellingGoods"] = q => Members.With(q, m => Api.Ok(Store.Goods));
        r["/goods/buy"] = q => Members.With(q, m =>
        {
            var g = Store.Goods.FirstOrDefault(x => Store.Str(x, "id") == q["goodsId"]);
            if (g == null) return Api.Err(Codes.NotFound, "商品不存在");
            int unitDays = (int)g["timeLengthUnit"] switch { 1 => 1, 2 => 30, _ => 365 };
            var order = new GoodsOrder
            {
                OutTradeNo = "GO" + DateTime.Now.ToString("yyyyMMddHHmmss") + Store.NewId(), MemberId = m.Id, GoodsId = q["goodsId"], Ip = q["ip"],
                TotalFee = (float)g["price"], Days = (int)g["timeLength"] * unitDays, Created = DateTime.Now,
            };
            Store.Orders.Add(order);
            Console.WriteLine($"[billing] order {order.OutTradeNo}: {Store.Str(g, "name")} {order.TotalFee:0.00} yuan for member {m.Id}, unpaid");
            return Api.Ok(new { totalFee = order.TotalFee, outTradeNo = order.OutTradeNo }, "下单成功");
        });
        r["/goods/ipay"] = q => Members.With(q, m =>
        {
            var order = Store.Orders.FirstOrDefault(o => o.OutTradeNo == q["orderId"] && o.MemberId == m.Id);
            if (order == null) return Api.Err(Codes.NotFound, "订单不存在");
            order.IpayResult = q["payResult"];
            order.IpayAmount = q["amount"];
            Console.WriteLine($"[billing] order {order.OutTradeNo}: client reports payResult {order.IpayResult}, amount {order.IpayAmount}; recorded, order stays unpaid");
            return Api.Ok(null, "已记录");
        });
    }
}
