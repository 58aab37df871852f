using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The coin-pusher stage's controller: the chosen hero, the save data, pausing the board and
/// collecting the coins that fall off it.
/// </summary>
public class gameManager : MonoBehaviour
{
	static gameManager inst;
	public static gameManager Instance { get { return inst; } }

	public DataManager _dataManager;
	public BaseDataManager _bdm;
	public int _hero;
	public bool bPause;

	/// <summary>
	/// The fruit machine's panel; a turn is open while it shows.
	/// </summary>
	public GameObject labaPanel;

	/// <summary>
	/// The rating prompt, queued while the player has neither rated, refused, nor put it off today.
	/// </summary>
	public Vote vote;

	void Awake()
	{
		inst = this;
		if (SaveDataManager.Instance == null)
		{
			Instantiate(Resources.Load("Prefab/SaveDataManager"));
			SaveDataManager.Instance.Init();
		}
		_dataManager = SaveDataManager.Instance._dataManager;
		_hero = (int)_dataManager.curChooseHero;
		_bdm = new BaseDataManager();
		_bdm.Init();
	}

	void Start()
	{
		if (_dataManager.pinglunFinished == 0 && _dataManager.pinglunRefused == 0 && _dataManager.dailyPinglunFinished == 0)
			UIManagerForMainScene.Instance.AddWindowToShowList(vote);
	}

	/// <summary>
	/// The board stops and touch input goes off.
	/// </summary>
	public void Pause()
	{
		bPause = true;
		EasyTouch.SetEnabled(false);
	}

	public void Resume()
	{
		bPause = false;
		EasyTouch.SetEnabled(true);
	}

	/// <summary>
	/// Opens one fruit-machine turn; -2 when one is already open or the stage has no machine.
	/// </summary>
	public int openLABA()
	{
		if (labaPanel == null || labaPanel.activeSelf)
			return -2;
		labaPanel.SetActive(true);
		// The day's turn is counted by the caller in this frame; the mission looks at it next frame.
		Invoke("CheckLabaMission", 0f);
		return 0;
	}

	void CheckLabaMission()
	{
		UIManagerForMainScene.Instance.dailyMissionMgr.CheckDailyMission(DailyMissionBaseData.DailyMissionType.FRUITMACHINE);
	}

	/// <summary>
	/// On to the next stage through the loading scene: the next hero's stage, or the slot stage
	/// after the last one.
	/// </summary>
	public void SwitchScene()
	{
		int next = _hero + 1;
		_dataManager.stageLockInfos[next] = 1;
		_dataManager.SaveStageLockData();
		_dataManager.curChooseHero = (HeroType)next;
		_dataManager.setGotoSceneName(next == (int)HeroId.ZHANGYU ? sceneType.slots.ToString() : sceneType.main.ToString());
		SceneManager.LoadScene("loading");
	}

	/// <summary>
	/// A coin that falls past the front edge is the player's; one that falls off the sides or the
	/// map is lost. Either way it is gone from the board.
	/// </summary>
	public void coinCollect(GameObject coin, logicManager.coinDestroyAreaType area)
	{
		if (area == logicManager.coinDestroyAreaType.main)
		{
			_dataManager.UpdateCoinNum(1);
			_dataManager.dailyGetCoins++;
			UIManagerForMainScene.Instance.updateCoinsNumShow(false);
			UIManagerForMainScene.Instance.dailyMissionMgr.CheckDailyMission(DailyMissionBaseData.DailyMissionType.COIN);
		}
		Destroy(coin);
	}

	/// <summary>
	/// Saved as the start scene saves: on a pause too, because a phone can end a paused game
	/// without OnApplicationQuit.
	/// </summary>
	void OnApplicationPause(bool isPause)
	{
		if (isPause)
			_dataManager.SaveAllData();
	}

	void OnApplicationQuit()
	{
		_dataManager.SaveAllData();
	}
}
