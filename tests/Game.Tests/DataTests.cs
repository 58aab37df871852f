/*
 * Checks the shipped config tables and the data helpers. Shipped tables are loaded from the game's
 * streaming assets and checked for links between tables, and one table is fed a hand-made file to
 * pin its parsing rules. Save lists are round-tripped through XML under a comma-decimal culture,
 * and daily missions are drawn at random. Tables reached through Instance() are shared, so a table
 * must be loaded before another table's rows are looked up in it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class DataTests
{
	/// <summary>
	/// Every shipped table is read from the English Android config folder under the streaming
	/// assets path.
	/// </summary>
	static string Dat(string name)
	{
		return Application.streamingAssetsPath + "/Config/Android/EN/" + name;
	}

	[Fact]
	public void ShippedTablesLoad()
	{
		Tabletbl_sign.Instance().Load(Dat("tbl_sign.dat"), true);
		var sign = Tabletbl_sign.Instance().AllData();
		// Keys 0 to 29 must all exist; Assert.Equal on sequences is order-sensitive, so the rows
		// with a nonzero total result must come out as 6, 14, 29 in that order.
		Assert.All(Enumerable.Range(0, 30), i => Assert.True(sign.ContainsKey(i)));
		Assert.Equal(new[] { 6, 14, 29 }, sign.Values.Where(r => r.m_totalresulttype != 0).Select(r => r.m_id));

		Tabletbl_fundation.Instance().Load(Dat("tbl_fundation.dat"), true);
		Assert.NotEmpty(Tabletbl_fundation.Instance().ListData());

		Tabletbl_lvup.Instance().Load(Dat("tbl_lvup.dat"), true);
		// Level 1 needs nothing; for levels 2 to 100 the term must rise strictly from the level
		// before, and within each row the three bets must rise.
		Assert.Equal(0, Tabletbl_lvup.Instance().FindItem(1).m_levelupterm);
		for (int l = 2; l <= 100; l++)
		{
			TableItemtbl_lvup prev = Tabletbl_lvup.Instance().FindItem(l - 1), row = Tabletbl_lvup.Instance().FindItem(l);
			Assert.True(row.m_levelupterm > prev.m_levelupterm && row.m_bet1 < row.m_bet2 && row.m_bet2 < row.m_bet3);
		}

		// Items load first so that each result's m_itemID can be looked up in the item table
		// below.
		Tabletbl_3rdsolt_item.Instance().Load(Dat("tbl_3rdsolt_item.dat"), true);
		Tabletbl_3rdsolt.Instance().Load(Dat("tbl_3rdsolt.dat"), true);
		var results = Tabletbl_3rdsolt.Instance().ListData();
		Assert.Contains(results, r => r.m_type == 2);
		Assert.All(results, r => Assert.NotNull(Tabletbl_3rdsolt_item.Instance().FindItem(r.m_itemID)));

		Tabletbl_CheatBook.Instance().Load(Dat("tbl_CheatBook.dat"), true);
		Assert.NotEmpty(Tabletbl_CheatBook.Instance().ListData());
		Assert.All(Tabletbl_CheatBook.Instance().ListData(), c => Assert.NotNull(Tabletbl_3rdsolt.Instance().FindItem(c.m_resultId)));
	}

	[Fact]
	public void TableSkipsBadRowAndStopsAtShortLine()
	{
		string path = Path.GetTempFileName();
		// Three header lines come first. The first row ends in CRLF and must still parse, and the
		// row with id x is skipped. The row 3 line has only two fields and ends the load, so the
		// well-formed row 4 after it is never read.
		File.WriteAllText(path, "h\nh\nh\n1\t0\t10\t10\t20\t50\r\nx\t1\t1\t1\t1\t1\n2\t100\t20\t12\t24\t60\n3\t200\n4\t300\t30\t14\t28\t70\n");
		var table = new Tabletbl_lvup();
		// Load still reports success though it skipped a row and stopped early.
		Assert.True(table.Load(path, true));
		Assert.Equal(new[] { 1, 2 }, table.ListData().Select(r => r.m_level));
		// 60 is the last field of the row 2 line, so m_bet3 comes from the sixth column.
		Assert.Equal(60, table.FindItem(2).m_bet3);
		Assert.Null(table.FindItem(4));
		File.Delete(path);
	}

	[Fact]
	public void XmlSaveThenLoadGivesEqualListsOnACommaDecimalLocale()
	{
		// Culture and data path are process-wide, so both are saved here and restored in finally;
		// the assembly turns test parallelization off, so no other test runs during the swap.
		string old = Application.persistentDataPath;
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		// With ',' as the decimal separator, the equalities below only hold if saving and loading
		// floats agree despite the current culture.
		comma.NumberFormat.NumberDecimalSeparator = ",";
		CultureInfo.CurrentCulture = comma;
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		try
		{
			var coins = new List<SaveManager.ItemSaveInfo>
			{
				new SaveManager.ItemSaveInfo(EItemSpVaule.Coin, new Vector3(1.25f, 2f, 0.5f), new Quaternion(0f, 0.5f, 0f, 1f), Vector3.one),
				new SaveManager.ItemSaveInfo(EItemSpVaule.Chest4, new Vector3(-3f, 0.2f, 4.375f), Quaternion.identity, new Vector3(2f, 2f, 2f))
			};
			XML.saveCoinData("coins", coins);
			Assert.Equal(coins.Select(c => (c._type, c._position, c._rotation, c._scale)),
				XML.getCoinData("coins").Select(c => (c._type, c._position, c._rotation, c._scale)));

			var monsters = new List<SaveManager.MonsterSaveInfo> { new SaveManager.MonsterSaveInfo(MonsterType.Tomato3, "Board"), new SaveManager.MonsterSaveInfo(MonsterType.Onion11, "Pile") };
			XML.saveMonsterData("monsters", monsters);
			Assert.Equal(monsters.Select(m => (m._type, m._parentName)), XML.getMonsterData("monsters").Select(m => (m._type, m._parentName)));

			var suits = new List<SaveManager.SuitSaveInfo> { new SaveManager.SuitSaveInfo(3, 2), new SaveManager.SuitSaveInfo(20, 1) };
			XML.saveSuitData("suits", suits);
			Assert.Equal(suits.Select(s => (s._id, s._count)), XML.getSuitData("suits").Select(s => (s._id, s._count)));

			var gems = new List<SaveManager.GemSaveInfo> { new SaveManager.GemSaveInfo(GemType.Red, 4), new SaveManager.GemSaveInfo(GemType.Purple, 1) };
			XML.saveGemData("gems", gems);
			Assert.Equal(gems.Select(g => (g._type, g._count)), XML.getGemData("gems").Select(g => (g._type, g._count)));

			// The coins file on disk must hold no <coins tag and must not parse as XML.
			string text = File.ReadAllText(CommonMethods.GetRootPath() + "/coins.xml");
			Assert.DoesNotContain("<coins", text);
			Assert.Throws<XmlException>(() => new XmlDocument().LoadXml(text));
		}
		finally
		{
			Application.persistentDataPath = old;
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void DailyMissionsAreDistinctCopies()
	{
		var bdm = new BaseDataManager();
		bdm.Init();
		var data = bdm._dailyMissionBaseData;
		for (int n = 0; n < 20; n++)
		{
			// Twenty draws give the random pick many chances to repeat; each draw must still give
			// three distinct missions whose reward ids exist in the item data.
			var missions = data.getRandomMissions(3);
			Assert.Equal(3, missions.Select(m => m.id).Distinct().Count());
			Assert.All(missions, m => Assert.NotNull(bdm._itemBaseData.GetItemBaseUnit(m.rewardid)));
		}
		Assert.Null(data.GetDailyMissionUnit(42));
		var unit = data.GetDailyMissionUnit(4);
		int level = unit.level;
		// Raising level on the returned unit must leave the stored one unchanged, so
		// GetDailyMissionUnit hands out a copy.
		unit.level = level + 1;
		Assert.Equal(level, data.GetDailyMissionUnit(4).level);
	}
}
