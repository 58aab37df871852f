/// <summary>
/// Background music choices named after the start, main and slots scenes.
/// </summary>
public enum BgMusicType
{
	start,
	main,
	slots
}
