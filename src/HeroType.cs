/// <summary>
/// The same three heroes as HeroId, with the same values 0 to 2.
/// </summary>
public enum HeroType
{
	Tomato = 0,
	Onion = 1,
	Zhangyu = 2
}
