/// <summary>
/// Hero numbers 0 to 2, used as indexes into per-hero arrays such as poolCoins.
/// </summary>
public enum HeroId
{
	TOMATO = 0,
	ONION = 1,
	ZHANGYU = 2
}
