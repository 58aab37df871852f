public class GemManager
{
	/// <summary>
	/// True while gift gems are being handed out on the board.
	/// </summary>
	public static bool isGiftGemGiving;
}
