/// <summary>
/// The stage channels, as EduMenuData.Channel names them.
/// </summary>
public enum EduMenuChannel
{
    line,
}
