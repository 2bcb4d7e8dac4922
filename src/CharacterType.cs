/// <summary>
/// Enumeration with explicit values God = 0 and Human = 1, so default(CharacterType) is God.
/// </summary>
public enum CharacterType
{
	Human = 1,
	God = 0
}
