using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Single-value settings (tbl_othersetting.dat, rows of id, name, value): the offline coin refill.
/// </summary>
public class OtherSettingBaseData
{
	// Coins added per refill interval.
	public int coinRecoverNum = 1;
	// Refill only raises coins up to this many.
	public int coinRecoverLimit = 100;
	// The refill interval in seconds.
	public int coinRecoverTime = 60;

	private const int offset = 3;

	public OtherSettingBaseData()
	{
	}

	/// <summary>
	/// With b true, reads the values from the table (rows it does not know are ignored); with b
	/// false, keeps the built-in values above.
	/// </summary>
	public void InitDataByTable(bool b)
	{
		if (!b) return;
		string path = Application.streamingAssetsPath + "/Config/Android/EN/tbl_othersetting.dat";
		ArrayList dataArray = ReadDatFile.Instance.GetFileStringArray(path, true);
		for (int i = offset; i < dataArray.Count; i++)
		{
			string[] contents = ReadDatFile.Instance.GetDateByLine((string)dataArray[i]);
			if (contents.Length < 3)
			{
				break;
			}
			int value;
			if (!int.TryParse(contents[2], out value))
			{
				Debug.LogWarning("parse Failed in " + path + ": " + contents[1]);
				continue;
			}
			switch (contents[1])
			{
			case "coinRecoverNum":
				coinRecoverNum = value;
				break;
			case "coinRecoverLimit":
				coinRecoverLimit = value;
				break;
			case "coinRecoverTime":
				coinRecoverTime = value;
				break;
			}
		}
	}
}
