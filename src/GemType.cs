/// <summary>
/// Kinds of gems. Member names are written into save files.
/// </summary>
public enum GemType
{
	Red,
	Blue,
	Green,
	Yellow,
	Purple
}
