/// <summary>
/// Enumeration of stage kinds, ItemChoice = 0 and ItemConnectLine = 1.
/// </summary>
public enum StageType
{
	ItemChoice=0,
	ItemConnectLine
}
