/// <summary>
/// The game's own switches, beside the server's.
/// </summary>
public class SwitchControl
{
	static SwitchControl inst;
	public static SwitchControl Instance { get { return inst ?? (inst = new SwitchControl()); } }

	/// <summary>
	/// Key packs can be bought a limited number of times a day.
	/// </summary>
	public bool bBuyKeyLimit = true;
}
