/// <summary>
/// App-wide state the planner's pages hand to each other: the client and order being worked on,
/// the hotel, and the window's size setting.
/// </summary>
public static class AppConfig
{
    public static ClientMsg CurrentClienMsg { private get; set; }

    public static OrderInfo CurrentOrderInfo { private get; set; }

    public static HotelInfo HotelInfo { get; set; } = new HotelInfo();

    public static WindowSetting WindowSettingInfo { get; } = new WindowSetting();
}
