/// <summary>
/// Holds two strings for a monster: its name and its des text.
/// </summary>
public class MonsterData
{
	public string name;
	public string des;
}
