using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item table (tbl_item.dat): for each reward item, its name and one icon sprite per hero.
/// </summary>
public class ItemBaseData
{
	public class ItemBaseUnit
	{
		public int id;
		public string name;
		// icon[hero] is the sprite name shown for hero 0, 1 or 2.
		public string[] icon;
	}

	private const int offset = 3;
	private Dictionary<int, ItemBaseUnit> _data = new Dictionary<int, ItemBaseUnit>();

	/// <summary>
	/// Reads the table; a short line ends it and a row that does not parse is skipped.
	/// </summary>
	public bool Load(string path)
	{
		ArrayList dataArray = ReadDatFile.Instance.GetFileStringArray(path, true);
		for (int i = offset; i < dataArray.Count; i++)
		{
			string[] contents = ReadDatFile.Instance.GetDateByLine((string)dataArray[i]);
			if (contents.Length < 5)
			{
				break;
			}
			ItemBaseUnit unit = new ItemBaseUnit();
			try
			{
				unit.id = int.Parse(contents[0]);
				unit.name = contents[1];
				unit.icon = new string[] { contents[2], contents[3], contents[4] };
			}
			catch (Exception e)
			{
				Debug.LogWarning("parse Failed in " + path + ": " + e.Message);
				continue;
			}
			_data[unit.id] = unit;
		}
		return _data.Count > 0;
	}

	/// <summary>
	/// The item with this id, or null when the table has none.
	/// </summary>
	public ItemBaseUnit GetItemBaseUnit(int id)
	{
		ItemBaseUnit unit;
		return _data.TryGetValue(id, out unit) ? unit : null;
	}
}
