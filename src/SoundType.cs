/// <summary>
/// Effect sounds for PlaySoundOverlap, which stores and logs the member name.
/// </summary>
public enum SoundType
{
	game_newmonster,
	sys_slide,
	game_coin_fly,
	sys_unlock
}
