public class RewardInfo
{
	/// <summary>
	/// Item id of tbl_item: 1 coins, 2 wall props, 3 push props, 6 gems.
	/// </summary>
	public int type;
	public int count;
}
