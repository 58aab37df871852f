/*
 * Start takes the save data from gameManager and draws the coin and gem counts. It also subscribes
 * to the shop so purchases redraw those counts and open reward popups through MultiReward. Windows
 * either wait in a queue (OrderlyWindow) or show at once, and at most one of each kind is tracked
 * as current. SetCurrWindow pauses the game, and ClearCurrWindow runs ShowOrderlyWindow. That
 * shows the next queued window or, with none left, resumes the game. Once a window is current, the
 * queue moves on only when ClearCurrWindow is called with that window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The coin-pusher stage's screen: coins, gems, the shop, the hero skill, the daily mission, and
/// the window queue, with the same rules as UIManager's; windows pause the game.
/// </summary>
public class UIManagerForMainScene : MonoBehaviour
{
	static UIManagerForMainScene inst;
	public static UIManagerForMainScene Instance { get { return inst; } }

	public GameObject gameScreen;
	public GameObject menuBars;
	public Transform coins;
	public Transform gems;
	public shopContor shop;
	public GameObject rewardMultiPrefab;
	public collectionScreenManager collectionScreen;

	public GameObject[] heroSkillButtons;
	public UISlider[] heroSkillStates;

	public dailyMissionScreenManager dailyMissionMgr;
	public GameObject dailyMissionIcon;
	public GameObject _missionProgressShow;
	public UISlider missionProgress;
	public Transform numDailyMissions;

	/// <summary>
	/// Raised when the screen's mask is tapped.
	/// </summary>
	public System.Action onMaskClickedCall;

	DataManager _dataManager;

	void Awake()
	{
		inst = this;
	}

	void Start()
	{
		// gameManager fills _dataManager in its Awake, which Unity runs before this Start for
		// objects loaded with the scene.
		_dataManager = gameManager.Instance._dataManager;
		updateCoinsNumShow(false);
		updateGemNumShow(false);
		// Shop purchases redraw these counters and send their coin rewards through MultiReward.
		shop.UpdateUICoin += updateCoinsNumShow;
		shop.UpdateUIGem += updateGemNumShow;
		shop.RewardMultiEvent += MultiReward;
		collectionScreen.InitData();
		// newDay is handed to the missions once and then cleared, so a later load of this scene
		// passes false.
		dailyMissionMgr.InitData(_dataManager.newDay);
		_dataManager.newDay = false;
		UpdateUnFinishedMissionShow();
	}

	public void OnMaskClicked()
	{
		if (onMaskClickedCall != null)
			onMaskClickedCall();
	}

	public void updateCoinsNumShow(bool bShake)
	{
		CommonMethods.DspNumNGUI((int)_dataManager.coins, coins, bShake);
	}

	public void updateGemNumShow(bool bShake)
	{
		CommonMethods.DspNumNGUI((int)_dataManager.gems, gems, bShake);
	}

	public void ShowCoinShop()
	{
		// Activating the shop fires its one-shot EnableEvt before the page is chosen.
		shop.gameObject.SetActive(true);
		shop.setLabel(shopContor.labelType.COIN);
	}

	public void ShowGemShop()
	{
		shop.gameObject.SetActive(true);
		shop.setLabel(shopContor.labelType.GEM);
	}

	public void ShowMenuBars()
	{
		menuBars.SetActive(true);
	}

	public void UpdateHeroSkillState(float value, int hero)
	{
		// hero must be a valid index into heroSkillStates, or this throws
		// IndexOutOfRangeException.
		heroSkillStates[hero].value = value;
	}

	/// <summary>
	/// bShow: the hero's skill button is there; bUsable: it is in colour and takes taps.
	/// </summary>
	public void UpdateHeroSkillButton(bool bShow, int hero, bool bUsable)
	{
		heroSkillButtons[hero].SetActive(bShow);
		GrayUIController.Instance.ChangeUISpriteToGray(heroSkillButtons[hero].GetComponent<UISprite>(), !bUsable, true);
	}

	public void UpdateDailyMissionData()
	{
		missionProgress.value = dailyMissionMgr.progressBar.value;
	}

	public void UpdateUnFinishedMissionShow()
	{
		CommonMethods.DspNumNGUI(dailyMissionMgr.UnFinishedMissionNum(), numDailyMissions, true);
	}

	public void DailyMissionReward(DailyMissionBaseData.DailyMissionUnit mission)
	{
		RewardInfo reward = new RewardInfo();
		reward.type = mission.rewardid;
		// The count is looked up by the current hero first, then by the mission's level.
		reward.count = mission.rewardnum[gameManager.Instance._hero][mission.level];
		// MultiReward sets the mission title to false, so setting it to true must come after that
		// call.
		MultiReward(new List<RewardInfo> { reward }, false, true).SetTitleForMission(true);
	}

	public RewardMulti MultiReward(List<RewardInfo> list, bool toTable, bool showNow)
	{
		GameObject rewardMultiGo = Instantiate(rewardMultiPrefab);
		RewardMulti rewardMulti = rewardMultiGo.GetComponent<RewardMulti>();
		// Parented under this screen at its origin, so the popup sits inside the UI.
		rewardMultiGo.transform.parent = transform;
		rewardMultiGo.transform.localPosition = Vector3.zero;
		rewardMulti.Reset();
		rewardMulti.SetTitleForMission(false);
		rewardMulti.ToTable = toTable;
		rewardMulti.UpdateUICoin += updateCoinsNumShow;
		rewardMulti.UpdateUIGem += updateGemNumShow;
		rewardMulti.SetManagers(gameManager.Instance._bdm, _dataManager, gameManager.Instance._hero);
		foreach (RewardInfo item in list)
			rewardMulti.AddItem(item.type, item.count, false);
		// With showNow false the popup is only filled, and the caller decides when to Process it.
		if (showNow)
		{
			rewardMulti.Process();
			rewardMulti.SetMaskVisiable(true);
		}
		return rewardMulti;
	}

	#region window queue
	/// <summary>
	/// The queued window that is showing or claimed by ShowOrderlyWindow; currShowNormalWnd holds a
	/// window outside the queue.
	/// </summary>
	GameObject currShowOrderlyWnd;
	GameObject currShowNormalWnd;
	/// <summary>
	/// Waiting windows; index 0 is the next one shown.
	/// </summary>
	List<OrderlyWindow> windowList = new List<OrderlyWindow>();
	List<System.Action> afterWndShowActions = new List<System.Action>();

	public bool HasOrderlyWindowToShow()
	{
		return currShowOrderlyWnd != null || windowList.Count > 0;
	}

	public void AddWindowToShowList(OrderlyWindow wnd, bool bFront = false)
	{
		// Coroutines cannot start on an inactive object, so while this screen is inactive the
		// window is not queued at all.
		if (!gameObject.activeSelf)
			return;
		// bFront puts the window ahead of the others. For example, with [A, B] queued, adding C
		// with bFront gives [C, A, B].
		windowList.Insert(bFront ? 0 : windowList.Count, wnd);
		// If a window is already showing, the new one waits for ClearCurrWindow.
		if (currShowNormalWnd == null && currShowOrderlyWnd == null)
			StartCoroutine(ShowOrderlyWindow());
	}

	public void SetCurrWindow(GameObject wnd)
	{
		if (wnd.GetComponent<OrderlyWindow>() != null)
			currShowOrderlyWnd = wnd;
		else
			currShowNormalWnd = wnd;
		// Each window that shows holds back the pending shop or advert offer and pauses the board.
		logicManager.Instance.CancelAvertiseDelay();
		gameManager.Instance.Pause();
	}

	public void ClearCurrWindow(GameObject wnd)
	{
		logicManager.Instance.CancelAvertiseDelay();
		if (!gameObject.activeSelf)
			return;
		// Only the matching current window is cleared, so a stale close leaves the window now
		// showing in place.
		if (wnd.GetComponent<OrderlyWindow>() != null)
		{
			if (currShowOrderlyWnd == wnd)
				currShowOrderlyWnd = null;
		}
		else if (currShowNormalWnd == wnd)
			currShowNormalWnd = null;
		// If another window is still current, the coroutine exits at once.
		StartCoroutine(ShowOrderlyWindow());
	}

	/// <summary>
	/// Shows the head of the queue, or, with the queue empty, resumes the game and runs one
	/// after-window action.
	/// </summary>
	IEnumerator ShowOrderlyWindow()
	{
		// Only one window is shown at a time.
		if (currShowOrderlyWnd != null || currShowNormalWnd != null)
			yield break;
		if (windowList.Count == 0)
		{
			// With the queue empty the board resumes, and only the first pending after-window
			// action runs.
			gameManager.Instance.Resume();
			CheckAfterWndAction();
			yield break;
		}
		OrderlyWindow wnd = windowList[0];
		// The window is claimed before the wait, so a second run of this coroutine in that time
		// exits at the first check.
		currShowOrderlyWnd = wnd.gameObject;
		// An already active window is only marked current, and Process is not called.
		if (wnd.gameObject.activeSelf)
			yield break;
		yield return new WaitForSeconds(0.05f);
		// The queue can change during the wait, so the window is processed only if it is still the
		// head and still current.
		if (windowList.Count > 0 && currShowOrderlyWnd == windowList[0].gameObject)
		{
			wnd.Process();
			windowList.Remove(wnd);
		}
	}

	public void AddAfterWndAction(System.Action action)
	{
		afterWndShowActions.Add(action);
	}

	public void CheckAfterWndAction()
	{
		if (afterWndShowActions.Count > 0)
		{
			// The action is removed before it is called, so a call that leads back here runs the
			// next action instead of this one again.
			System.Action action = afterWndShowActions[0];
			afterWndShowActions.RemoveAt(0);
			action();
		}
	}
	#endregion
}
