/// <summary>
/// The child's sex as UserInfo.Sex holds it.
/// </summary>
public enum SexEnum
{
    /// <summary>"0" is a boy, any other value a girl.</summary>
    Girl = 1,
}
