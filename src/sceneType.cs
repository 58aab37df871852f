/// <summary>
/// The names are scene names.
/// </summary>
public enum sceneType
{
	main,
	slots
}
