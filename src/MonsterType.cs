/// <summary>
/// Monsters: hero 0's are 1001..1011 and hero 1's are 1101..1111 (index = value - 1001, or value
/// - 1101 + 11). Member names are written into save files.
/// </summary>
public enum MonsterType
{
	Tomato1 = 1001,
	Tomato2,
	Tomato3,
	Tomato4,
	Tomato5,
	Tomato6,
	Tomato7,
	Tomato8,
	Tomato9,
	Tomato10,
	Tomato11,
	Onion1 = 1101,
	Onion2,
	Onion3,
	Onion4,
	Onion5,
	Onion6,
	Onion7,
	Onion8,
	Onion9,
	Onion10,
	Onion11
}
