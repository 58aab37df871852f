/// <summary>
/// One row of the level-up table: the level, the cumulative exp needed to reach it (0 for level
/// 1), the reward given on reaching it and the three bets the slot offers at that level.
/// </summary>
public class TableItemtbl_lvup
{
	public int m_level;
	public int m_levelupterm;
	public int m_leveluprewardcount;
	public int m_bet1;
	public int m_bet2;
	public int m_bet3;

	public TableItemtbl_lvup()
	{
	}

	public TableItemtbl_lvup(TableItemtbl_lvup inst)
	{
		m_level = inst.m_level;
		m_levelupterm = inst.m_levelupterm;
		m_leveluprewardcount = inst.m_leveluprewardcount;
		m_bet1 = inst.m_bet1;
		m_bet2 = inst.m_bet2;
		m_bet3 = inst.m_bet3;
	}
}
