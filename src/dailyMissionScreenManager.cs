/*
 * Tracks three daily missions, which are worked through one at a time. InitData either restores
 * the saved mission list or draws a new random one. Any code that updates a daily counter calls
 * CheckDailyMission with the mission type, and setMissionData turns the counter into progress,
 * labels and reward display. When a mission completes, the reward is given, the saved index
 * advances and the next mission becomes current; after the third one, MissionCompleted swaps to
 * the finished UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class dailyMissionScreenManager :MonoBehaviour
{
	/// <summary>
	/// This count sets the list size, the length that saved strings must have, and the "of N"
	/// display.
	/// </summary>
	private const int conDailyMissionCount=3;
	
	public UILabel 		missionInfo;
	public Transform 	currentNum;//当前数量	
	public Transform 	totalNum;//总数量
	public Transform	currMissionIdxNum;//当前任务
	public Transform	totalMissionNum;//总任务
	
	public UISprite		rewardIcon;
	public number   	rewardNum;
	public UISprite		rewardIcon2;
	public number   	rewardNum2;
	public UISlider 	progressBar;
	
	public Reward reward;
	
	public GameObject[]	unFinishedWidgets;	//未完成任务前的UI	
	public GameObject[]	finishedWidgets;	//完成任务前的UI		
	
	public DailyMissionBaseData.DailyMissionUnit 	currMission;
	public bool 	bMissionCompleted;
	public List<DailyMissionBaseData.DailyMissionUnit> dailyMissionList=new List<DailyMissionBaseData.DailyMissionUnit>();

	void OnEnable()
	{
		BuriedPoint.CollectDailyMissonClickPoint();
	}
	
	public int UnFinishedMissionNum()
	{
		// Example: a saved index of 1 gives 3 - 1 = 2 unfinished missions. Values above 3 are
		// clamped to 0.
		int ret = conDailyMissionCount - gameManager.Instance._dataManager.dailyMissionCurrIdx;
		if(ret < 0)
			ret = 0;
		return ret;	
	}
	
	public void InitData(bool bNewDay)
	{		
		// A new day, or saved data that fails to load, draws a fresh set of missions.
		if(bNewDay || !LoadData()){
			ResetData();
		}
	}
	
	void ResetData()
	{
		dailyMissionList = gameManager.Instance._bdm._dailyMissionBaseData.getRandomMissions(conDailyMissionCount);
		currMission = dailyMissionList[0];
		
		// 存储任务ID
		string strMissionID = string.Empty;
		gameManager.Instance._dataManager.dailyMissionNeedNum = string.Empty;
		for(int i=0;i<dailyMissionList.Count;i++)
		{
			// Ids and levels are each saved as one character per mission, so three missions give a
			// three-character string in each field.
			strMissionID += dailyMissionList[i].id;
			gameManager.Instance._dataManager.dailyMissionNeedNum += dailyMissionList[i].level;
		}
		
		gameManager.Instance._dataManager.dailyMissionIDs = strMissionID;
		gameManager.Instance._dataManager.dailyMissionCurrIdx = 0;

		setMissionData();
		
		UIManagerForMainScene.Instance.UpdateDailyMissionData();
	}
	
	private bool LoadData()
	{
		// 读取任务ID
		string strMissionID = gameManager.Instance._dataManager.dailyMissionIDs;
		// Any saved id string whose length is not 3 is rejected, and the caller then resets the
		// missions.
		if (strMissionID.Length != conDailyMissionCount)
		{
			Debug.LogWarning("dailyMissionScreenManager:: LoadData Failed !");
			return false;
		}
		
		// 通过ID 读取任务
		for (int i = 0; i < strMissionID.Length; i++)
		{
			// Each character is parsed as its own mission id; for example, "274" gives ids 2, 7
			// and 4. The level is read from the same position in the saved level string.
			int missionID = int.Parse(strMissionID[i].ToString());
			DailyMissionBaseData.DailyMissionUnit missionUnit = gameManager.Instance._bdm._dailyMissionBaseData.GetDailyMissionUnit(missionID);
			if (missionUnit == null)
			{
				Debug.LogWarning("dailyMissionScreenManager:: GetDailyMissionUnit Failed !  id=" + missionID);
				return false;
			}
			
			missionUnit.level = int.Parse(gameManager.Instance._dataManager.dailyMissionNeedNum[i].ToString());
			
			dailyMissionList.Add(missionUnit);
		}
		
		int currMissionIdx = gameManager.Instance._dataManager.dailyMissionCurrIdx;
		
		// An index at or past the list size means that all missions were already finished on this
		// day.
		if (currMissionIdx >= dailyMissionList.Count)
		{
			// 任务全部完成
			MissionCompleted();
			return true;
		}
		
		currMission = dailyMissionList[currMissionIdx];
		
		UIManagerForMainScene.Instance.dailyMissionIcon.GetComponent<TweenPosition> ().enabled = true;
		
		// After one second, this re-checks the restored mission against the counters that are
		// already saved.
		Invoke ("CheckCurrDailyMission", 1.0f);
		
		return true;
	}
	
	public void CheckCurrDailyMission()
	{
		
		CheckDailyMission (currMission.type);
	}	
	
	
	public void CheckDailyMission(DailyMissionBaseData.DailyMissionType type)
	{
		// Progress is ignored once all missions are done, and also for events that belong to a
		// different type than the current mission.
		if(bMissionCompleted)//全部完成每日任务，就不在监测任务
			return;
		
		if(currMission.type != type)//完成的任务不是当前任务
			return;	
		
		bool bCompleted = setMissionData();//根据当前任务完成情况，记录当前任务的完成程度，返回是否完成
		
		//更新完成的数据情况到界面
		UIManagerForMainScene.Instance.UpdateDailyMissionData();	
		
		if(bCompleted)//完成当前任务
		{
			UIManagerForMainScene.Instance.DailyMissionReward(currMission);//领奖
			
			// The saved index is advanced before the next mission is selected, so the index
			// display in setMissionData shows the new position.
			gameManager.Instance._dataManager.dailyMissionCurrIdx ++;
			
			int currMissionIdx = gameManager.Instance._dataManager.dailyMissionCurrIdx;
			
			if (currMissionIdx >= dailyMissionList.Count)
			{
				// 任务全部完成
				MissionCompleted();
			}
			else
			{
				// 切换为下一个任务
				currMission = dailyMissionList[currMissionIdx];
				
				// The daily data is cleared before setMissionData runs, so the next mission's
				// progress is read after that clear.
				gameManager.Instance._dataManager.ClearDailyData_mission();
				
				setMissionData();
				
				UIManagerForMainScene.Instance.UpdateDailyMissionData();
			}			
			
			// 当前未完成的任务
			UIManagerForMainScene.Instance.UpdateUnFinishedMissionShow();
			
			// 显示任务展示
			ShowDailyMission();
		}
	}
	
	void MissionCompleted()
	{
		bMissionCompleted = true;
		
		foreach(GameObject w in unFinishedWidgets)
			w.SetActive(false);
			
		foreach(GameObject w in finishedWidgets)
			w.SetActive(true);
		
		UIManagerForMainScene.Instance._missionProgressShow.gameObject.SetActive(false);
		UIManagerForMainScene.Instance.numDailyMissions.parent.gameObject.SetActive(false);
		
		UIManagerForMainScene.Instance.dailyMissionIcon.GetComponent<TweenPosition> ().enabled = false;
	}

	private bool setMissionData()//设置当前任务完成情况，返回是否完成
	{
		// This local flag only reports whether the current mission is done; the field of the same
		// name is set only by MissionCompleted.
		bool bMissionCompleted = false;
		
		int currNum = CollectionData(currMission.type);
		// The target is looked up first by hero id and then by the mission level.
		int totalNum = currMission.num[gameManager.Instance._hero][currMission.level];

		if (currNum >= totalNum)
		{
			// Progress is capped at the target, so the display never exceeds it. For example, 25
			// of 20 shows as 20/20 and fills the bar to 1.0.
			currNum = totalNum;
			bMissionCompleted = true;
			
			BuriedPoint.CollectDailyMissonPoint(currMission.id);
		}
		
		CommonMethods.DspNumNGUI (currNum, currentNum, false, NumAlignType.Right, 18.0f);
		CommonMethods.DspNumNGUI (totalNum, this.totalNum, false, NumAlignType.Left, 18.0f);
	
		missionInfo.text = currMission.questdes[0] + totalNum + currMission.questdes[1];

		rewardNum.setNumber(currMission.rewardnum[gameManager.Instance._hero][currMission.level]);
		rewardIcon.spriteName = gameManager.Instance._bdm._itemBaseData.GetItemBaseUnit(currMission.rewardid).icon[gameManager.Instance._hero];

		float value = 0.0f;
		
		// A target of 0 leaves the bar empty, which avoids a division by zero; 15 of 20 gives
		// 0.75.
		if (totalNum != 0)
			value = (float)currNum / totalNum;
		
		progressBar.value = value;
		
		int currMissionIdx = gameManager.Instance._dataManager.dailyMissionCurrIdx;
		// The saved index is 0-based, so 1 is added for display; for example, index 0 shows "1" of
		// 3.
		CommonMethods.DspNumNGUI (currMissionIdx + 1, currMissionIdxNum, false, NumAlignType.Center, 18.0f);
		CommonMethods.DspNumNGUI (conDailyMissionCount, totalMissionNum, false, NumAlignType.Center, 18.0f);		
		
		return bMissionCompleted;
	}
	
	public void MissionComplete()	
	{
		missionInfo.text = "قد تنتهي من المهمة اليومية";
	}

	public int CollectionData(DailyMissionBaseData.DailyMissionType type)
	{
		int ret = 0;
		// Each mission type maps to one daily counter in the data manager, and types that are not
		// listed return 0.
		switch(type)
		{
		case DailyMissionBaseData.DailyMissionType.COIN:
			ret = gameManager.Instance._dataManager.dailyGetCoins;
			break;
		case DailyMissionBaseData.DailyMissionType.FRUITMACHINE:
			ret = gameManager.Instance._dataManager.dailyLabaNum;
			break;
		case DailyMissionBaseData.DailyMissionType.GEM:
			ret = gameManager.Instance._dataManager.dailyGetGems;
			break;
		case DailyMissionBaseData.DailyMissionType.LEVEL:
			ret = gameManager.Instance._dataManager.dailyLevelUp;
			break;
		case DailyMissionBaseData.DailyMissionType.EGG:
			ret = gameManager.Instance._dataManager.dailyGetEggs;
			break;
		case DailyMissionBaseData.DailyMissionType.MONSTER:
			ret = gameManager.Instance._dataManager.dailyKillMonsterNum;
			break;
		case DailyMissionBaseData.DailyMissionType.BAOXIANG://获得宝箱数量  3.3
			ret = gameManager.Instance._dataManager.dailyGetBaoXiangNum;
			break;
		case DailyMissionBaseData.DailyMissionType.COMBO://combo数量  3.3
			ret = gameManager.Instance._dataManager.dailyGetComboNum;
			break;
		case DailyMissionBaseData.DailyMissionType.OPEN_BAOXIANG://打开宝箱数量  3.3
			ret = gameManager.Instance._dataManager.dailyOpenBaoXiangNum;
			break;
		}
		return ret;
	}
	
	public void ShowDailyMission()
	{
		// If orderly windows are still queued, the panel is shown only after they have been
		// displayed.
		if(UIManagerForMainScene.Instance.HasOrderlyWindowToShow())
			UIManagerForMainScene.Instance.AddAfterWndAction(_Show);
		else
			_Show();
	}
	
	void _Show()
	{
		gameObject.SetActive(true);
	}
}
