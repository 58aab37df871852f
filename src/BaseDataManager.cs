using UnityEngine;

/// <summary>
/// Holds the static game tables that the daily missions, rewards and collection screens read.
/// </summary>
public class BaseDataManager
{
	public DailyMissionBaseData _dailyMissionBaseData;
	public ItemBaseData _itemBaseData;
	public SuitBaseData _suitBaseData;

	public BaseDataManager()
	{
	}

	/// <summary>
	/// Makes the three tables and loads them from the config folder.
	/// </summary>
	public void Init()
	{
		string configPathPrefix = Application.streamingAssetsPath + "/Config/Android/EN/";
		_dailyMissionBaseData = new DailyMissionBaseData();
		_dailyMissionBaseData.Load(configPathPrefix + "tbl_dailymission.dat");
		_itemBaseData = new ItemBaseData();
		_itemBaseData.Load(configPathPrefix + "tbl_item.dat");
		_suitBaseData = new SuitBaseData();
		_suitBaseData.Load(configPathPrefix + "tbl_suit.dat");
	}
}
