using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reward popup: each item added is granted to the save data by its type, and the popup lists
/// what was won until it is closed.
/// </summary>
public class RewardMulti : OrderlyWindow
{
	public delegate void UpdateUIHandler(bool bShake);
	public event UpdateUIHandler UpdateUICoin;
	public event UpdateUIHandler UpdateUIGem;

	public UILabel itemsLabel;
	public GameObject mask;
	public GameObject missionTitle;
	public GameObject normalTitle;

	public bool ToTable;

	BaseDataManager _bdm;
	DataManager _dataManager;
	int _hero;
	List<RewardInfo> items = new List<RewardInfo>();

	public void SetManagers(BaseDataManager bdm, DataManager dm, int hero)
	{
		_bdm = bdm;
		_dataManager = dm;
		_hero = hero;
	}

	public void Reset()
	{
		items.Clear();
		itemsLabel.text = "";
	}

	public void SetTitleForMission(bool bMission)
	{
		missionTitle.SetActive(bMission);
		normalTitle.SetActive(!bMission);
	}

	public void SetMaskVisiable(bool visible)
	{
		mask.SetActive(visible);
	}

	/// <summary>
	/// bGranted: the reward is already in the save data and is only shown.
	/// </summary>
	public void AddItem(int type, int count, bool bGranted)
	{
		items.Add(new RewardInfo { type = type, count = count });
		if (bGranted)
			return;
		switch (type)
		{
			case 1:
				_dataManager.UpdateCoinNum(count);
				if (UpdateUICoin != null) UpdateUICoin(true);
				break;
			case 2:
				_dataManager.updateSkill1Num(count);
				break;
			case 3:
				_dataManager.updateSkill2Num(count);
				break;
			case 6:
				_dataManager.UpdateGemsNum(count);
				if (UpdateUIGem != null) UpdateUIGem(true);
				break;
			default:
				Debug.LogWarning("RewardMulti: unknown reward type " + type);
				break;
		}
	}

	public override void Process()
	{
		string text = "";
		foreach (RewardInfo item in items)
		{
			ItemBaseData.ItemBaseUnit unit = _bdm != null ? _bdm._itemBaseData.GetItemBaseUnit(item.type) : null;
			text += (unit != null ? unit.icon[_hero] : item.type.ToString()) + " x" + item.count + "\n";
		}
		itemsLabel.text = text;
		gameObject.SetActive(true);
	}

	public void OnCloseClicked()
	{
		Destroy(gameObject);
	}
}
