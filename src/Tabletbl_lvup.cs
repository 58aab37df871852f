using System;
using System.Collections;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

/// <summary>
/// The level-up table (tbl_lvup.dat), keyed by level.
/// </summary>
public class Tabletbl_lvup
{
	// the table index shift
	private const int offset = 3;
	public bool isTableLoaded;
	private List<TableItemtbl_lvup> listData = new List<TableItemtbl_lvup>();
	private Dictionary<int, TableItemtbl_lvup> _data = new Dictionary<int, TableItemtbl_lvup>();

	public Tabletbl_lvup() { }

	public static Tabletbl_lvup Instance()
	{
		return SingletonHolder<Tabletbl_lvup>.Instance();
	}

	public List<TableItemtbl_lvup> ListData()
	{
		return listData;
	}

	/// <summary>
	/// The row of a level, or null when the table has no such level.
	/// </summary>
	public TableItemtbl_lvup FindItem(int key)
	{
		if (_data.ContainsKey(key))
		{
			return _data[key];
		}
		return null;
	}

	public Dictionary<int, TableItemtbl_lvup> AllData()
	{
		return _data;
	}

	public bool Load(string strXlsFilePath, bool key)
	{
		// Only the first call loads the table.
		if (isTableLoaded) return false;
		ArrayList dataArray = ReadDatFile.Instance.GetFileStringArray(strXlsFilePath, key);
		for (int i = offset; i < dataArray.Count; i++)
		{
			string[] contents = ReadDatFile.Instance.GetDateByLine((string)dataArray[i]);
			// Fewer than 6 columns stops reading here, same rule as the other tables.
			if (contents.Length < 6)
			{
				if (contents.Length > 0 && contents[0].Length != 0)
				{
					Debug.LogWarning("columns not enough in " + strXlsFilePath);
				}
				break;
			}

			TableItemtbl_lvup tild = new TableItemtbl_lvup();
			try
			{
				tild.m_level = int.Parse(contents[0]);
				tild.m_levelupterm = int.Parse(contents[1]);
				tild.m_leveluprewardcount = int.Parse(contents[2]);
				tild.m_bet1 = int.Parse(contents[3]);
				tild.m_bet2 = int.Parse(contents[4]);
				tild.m_bet3 = int.Parse(contents[5]);
			}
			catch (Exception e)
			{
				// A row that fails to parse is skipped and the load goes on with the next row.
				Debug.LogWarning("contents[0] parse Failed in " + strXlsFilePath);
				Debug.LogWarning(e);
				continue;
			}
			// A duplicate level throws here and leaves the table marked as not loaded.
			_data.Add(tild.m_level, tild);
			listData.Add(tild);
		}
		isTableLoaded = true;
		return true;
	}
}
