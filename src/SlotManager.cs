using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the slot stage's spins: UIManager raises the spin events, the result row comes from
/// tbl_CheatBook for this play count or else from tbl_3rdsolt by weight, and the win, experience
/// and level-up reward go back through UIManager. Paid bets fill the jackpot pool, which a row of
/// type 2 brings one point nearer.
/// </summary>
public class SlotManager : MonoBehaviour
{
	static SlotManager inst;
	public static SlotManager Instance { get { return inst; } }

	public static SlotState currentState = SlotState.Free;

	public DataManager _dataManager;
	public BaseDataManager _bdm;
	public int _hero = (int)HeroId.ZHANGYU;

	public SlotBet slotBet;
	public float spinTime = 2f;
	public const int JackpotTarget = 30;

	bool paused;
	bool bAuto;
	int autoCount;
	bool stopReels;

	void Awake()
	{
		inst = this;
		currentState = SlotState.Free;
		if (SaveDataManager.Instance == null)
		{
			Instantiate(Resources.Load("Prefab/SaveDataManager"));
			SaveDataManager.Instance.Init();
		}
		_dataManager = SaveDataManager.Instance._dataManager;
		_bdm = new BaseDataManager();
		_bdm.Init();

		string path = Application.streamingAssetsPath + "/Config/Android/EN/";
		Tabletbl_lvup.Instance().Load(path + "tbl_lvup.dat", true);
		Tabletbl_3rdsolt.Instance().Load(path + "tbl_3rdsolt.dat", true);
		Tabletbl_3rdsolt_item.Instance().Load(path + "tbl_3rdsolt_item.dat", true);
		Tabletbl_CheatBook.Instance().Load(path + "tbl_CheatBook.dat", true);
	}

	void Start()
	{
		UIManager.Instance.SpinClickedEvent += OnSpinClicked;
		UIManager.Instance.AutoSpinClickedEvent += OnAutoSpinClicked;
		UIEventListener.Get(UIManager.Instance.stopBtn).onClick += OnStopClicked;
		UIEventListener.Get(UIManager.Instance.stopBtn_auto).onClick += OnStopAutoClicked;
	}

	void OnApplicationPause(bool isPause)
	{
		if (isPause)
			_dataManager.SaveAllData();
	}

	void OnApplicationQuit()
	{
		_dataManager.SaveAllData();
	}

	/// <summary>
	/// The reels stop now: the spin under way ends and pays what it drew.
	/// </summary>
	void OnStopClicked(GameObject go)
	{
		stopReels = true;
	}

	/// <summary>
	/// Auto play ends: the spin under way still ends and pays, and no further spin follows.
	/// </summary>
	void OnStopAutoClicked(GameObject go)
	{
		autoCount = 0;
		bAuto = false;
	}

	public void Pause()
	{
		paused = true;
		UIManager.Instance.Pause();
	}

	public void Resume()
	{
		paused = false;
		UIManager.Instance.Resume();
	}

	void OnSpinClicked()
	{
		autoCount = 0;
		Spin(false);
	}

	void OnAutoSpinClicked(int count)
	{
		autoCount = count;
		Spin(true);
	}

	/// <summary>
	/// A free spin is used first, else the chosen bet is paid in coins. Refused while the reels
	/// move, while a window holds the stage, or without the coins.
	/// </summary>
	public bool Spin(bool auto)
	{
		if (currentState != SlotState.Free || paused)
			return false;
		int bet = slotBet.CurrentBet;
		if (_dataManager.freeLaba > 0)
		{
			_dataManager.freeLaba--;
			UIManager.Instance.UpdateFreeSpinShow();
		}
		else if ((int)_dataManager.coins < bet)
		{
			autoCount = 0;
			Tooltip.Instance.ShowTip(Words.NotEnoughCoin, TooltipType.Button_toShop);
			return false;
		}
		else
		{
			_dataManager.UpdateCoinNum(-bet);
			UIManager.Instance.UpdateCoinsNumShow(false);
			UIManager.Instance.UpdateJackpot(bet);
		}
		bAuto = auto;
		currentState = SlotState.Moving;
		UIManager.Instance.SetSpinButtonState(SlotState.Moving, bAuto);
		_dataManager.slotPlayCount++;
		StartCoroutine(SpinEnd(DrawResult(_dataManager.slotPlayCount), bet));
		return true;
	}

	/// <summary>
	/// The cheat book's row for this play count when there is one, else a row drawn by m_prob.
	/// </summary>
	public static TableItemtbl_3rdsolt DrawResult(int playCount)
	{
		foreach (TableItemtbl_CheatBook cheat in Tabletbl_CheatBook.Instance().ListData())
			if (cheat.m_playCount == playCount && Tabletbl_3rdsolt.Instance().FindItem(cheat.m_resultId) != null)
				return Tabletbl_3rdsolt.Instance().FindItem(cheat.m_resultId);

		List<TableItemtbl_3rdsolt> rows = Tabletbl_3rdsolt.Instance().ListData();
		int total = 0;
		foreach (TableItemtbl_3rdsolt row in rows)
			total += row.m_prob;
		int draw = Random.Range(0, total);
		foreach (TableItemtbl_3rdsolt row in rows)
		{
			if (draw < row.m_prob)
				return row;
			draw -= row.m_prob;
		}
		return null;
	}

	IEnumerator SpinEnd(TableItemtbl_3rdsolt result, int bet)
	{
		stopReels = false;
		for (float t = 0; t < spinTime && !stopReels; t += Time.deltaTime)
			yield return null;
		currentState = SlotState.Free;
		UIManager.Instance.UpdateRewardCoins((int)(bet * result.m_result));
		if (result.m_type == 2)
			AddJackpotPoint();
		int levelReward = UIManager.Instance.UpdateExp(bet);
		if (levelReward > 0)
		{
			_dataManager.UpdateCoinNum(levelReward);
			UIManager.Instance.UpdateCoinsNumShow(true);
		}

		bool more = bAuto && autoCount > 0;
		UIManager.Instance.SetSpinButtonState(SlotState.Free, more);
		if (!more)
			yield break;
		while (paused)
			yield return null;
		autoCount--;
		UIManager.Instance.UpdateAutoPlayTimes(autoCount);
		if (!Spin(true))
			UIManager.Instance.SetSpinButtonState(SlotState.Free, false);
	}

	/// <summary>
	/// The JackpotTarget-th point wins the pool, which starts again at 100.
	/// </summary>
	void AddJackpotPoint()
	{
		_dataManager.jackpotPoint_3rd++;
		UIManager.Instance.StartCoroutine(UIManager.Instance.PlayJackpotCharctorAnim(0f));
		if (_dataManager.jackpotPoint_3rd < JackpotTarget)
			return;
		UIManager.Instance.UpdateRewardCoins(_dataManager.poolCoins[_hero]);
		_dataManager.poolCoins[_hero] = 100;
		_dataManager.jackpotPoint_3rd = 0;
		UIManager.Instance.ClearJackpot();
	}
}
