using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily mission table (tbl_dailymission.dat). Callers get copies of the rows, so setting a
/// copy's level leaves the table as it was.
/// </summary>
public class DailyMissionBaseData
{
	public enum DailyMissionType
	{
		COIN,
		FRUITMACHINE,
		GEM,
		LEVEL,
		EGG,
		MONSTER,
		BAOXIANG,
		COMBO,
		OPEN_BAOXIANG
	}

	public class DailyMissionUnit
	{
		// A single digit: the saved mission list is the ids written one after another.
		public int id;
		public DailyMissionType type;
		// 0..2, a single digit for the same reason; the second index of num and rewardnum.
		public int level;
		// num[hero][level]: the target count.
		public int[][] num;
		public int rewardid;
		// rewardnum[hero][level]: how many of item rewardid are given.
		public int[][] rewardnum;
		// The texts before and after the target number.
		public string[] questdes;

		public DailyMissionUnit()
		{
		}

		public DailyMissionUnit(DailyMissionUnit inst)
		{
			id = inst.id;
			type = inst.type;
			level = inst.level;
			num = CopyLevels(inst.num);
			rewardid = inst.rewardid;
			rewardnum = CopyLevels(inst.rewardnum);
			questdes = (string[])inst.questdes.Clone();
		}

		static int[][] CopyLevels(int[][] src)
		{
			return Array.ConvertAll(src, a => (int[])a.Clone());
		}
	}

	private const int offset = 3;
	private List<DailyMissionUnit> listData = new List<DailyMissionUnit>();
	private System.Random random = new System.Random();

	/// <summary>
	/// Reads the table; a short line ends it and a row that does not parse (or names an unknown
	/// type) is skipped.
	/// </summary>
	public bool Load(string path)
	{
		ArrayList dataArray = ReadDatFile.Instance.GetFileStringArray(path, true);
		for (int i = offset; i < dataArray.Count; i++)
		{
			string[] contents = ReadDatFile.Instance.GetDateByLine((string)dataArray[i]);
			if (contents.Length < 12)
			{
				break;
			}
			DailyMissionUnit unit = new DailyMissionUnit();
			try
			{
				unit.id = int.Parse(contents[0]);
				unit.type = (DailyMissionType)int.Parse(contents[1]);
				if (!Enum.IsDefined(typeof(DailyMissionType), unit.type))
				{
					throw new FormatException("unknown mission type " + contents[1]);
				}
				unit.level = int.Parse(contents[2]);
				unit.num = new int[][] { ParseLevels(contents[3]), ParseLevels(contents[4]), ParseLevels(contents[5]) };
				unit.rewardid = int.Parse(contents[6]);
				unit.rewardnum = new int[][] { ParseLevels(contents[7]), ParseLevels(contents[8]), ParseLevels(contents[9]) };
				unit.questdes = new string[] { contents[10], contents[11] };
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

	// "100|200|300" -> one value per level.
	static int[] ParseLevels(string cell)
	{
		return Array.ConvertAll(cell.Split('|'), int.Parse);
	}

	/// <summary>
	/// Copies of count different missions drawn at random (fewer if the table has fewer).
	/// </summary>
	public List<DailyMissionUnit> getRandomMissions(int count)
	{
		List<DailyMissionUnit> pool = new List<DailyMissionUnit>(listData);
		List<DailyMissionUnit> result = new List<DailyMissionUnit>();
		while (result.Count < count && pool.Count > 0)
		{
			int i = random.Next(pool.Count);
			result.Add(new DailyMissionUnit(pool[i]));
			pool.RemoveAt(i);
		}
		return result;
	}

	/// <summary>
	/// A copy of the mission with this id, or null when the table has none.
	/// </summary>
	public DailyMissionUnit GetDailyMissionUnit(int id)
	{
		DailyMissionUnit unit = listData.Find(m => m.id == id);
		return unit == null ? null : new DailyMissionUnit(unit);
	}
}
