/// <summary>
/// Kinds of coins and items on the pusher board. Member names are written into save files, so
/// renaming one breaks loading of old saves.
/// </summary>
public enum EItemSpVaule
{
	Coin,
	Gem,
	Chest1,
	Chest2,
	Chest3,
	Chest4,
	Key
}
