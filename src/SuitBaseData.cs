using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The suit table (tbl_suit.dat): the collectable suit pieces of each hero.
/// </summary>
public class SuitBaseData
{
	public class SuitUnit
	{
		public int id;
		public int hero;
		public string name;
		public string icon;
	}

	private const int offset = 3;
	private List<SuitUnit> listData = new List<SuitUnit>();

	/// <summary>
	/// Reads the table; a short line ends it and a row that does not parse is skipped.
	/// </summary>
	public bool Load(string path)
	{
		ArrayList dataArray = ReadDatFile.Instance.GetFileStringArray(path, true);
		for (int i = offset; i < dataArray.Count; i++)
		{
			string[] contents = ReadDatFile.Instance.GetDateByLine((string)dataArray[i]);
			if (contents.Length < 4)
			{
				break;
			}
			SuitUnit unit = new SuitUnit();
			try
			{
				unit.id = int.Parse(contents[0]);
				unit.hero = int.Parse(contents[1]);
				unit.name = contents[2];
				unit.icon = contents[3];
			}
			catch (Exception e)
			{
				Debug.LogWarning("parse Failed in " + path + ": " + e.Message);
				continue;
			}
			listData.Add(unit);
		}
		return listData.Count > 0;
	}

	/// <summary>
	/// The suits of one hero, in table order.
	/// </summary>
	public List<SuitUnit> GetSuits(int hero)
	{
		return listData.FindAll(s => s.hero == hero);
	}

	/// <summary>
	/// The suit with this id, or null when the table has none.
	/// </summary>
	public SuitUnit GetSuitUnit(int id)
	{
		return listData.Find(s => s.id == id);
	}
}
