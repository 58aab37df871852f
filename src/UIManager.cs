/*
 * Drives the slot machine's main HUD: it wires the spin, stop and auto-spin buttons, shows coins,
 * gems, level, jackpot and reward counts, and animates changes to them. Game code learns of spins
 * through SpinClickedEvent and AutoSpinClickedEvent, while coin gains flow through two
 * DynamicAddNum counters whose callbacks credit _dataManager step by step and redraw the labels.
 * Experience goes into UpdateExp, which works out the levels gained from the lvup table and hands
 * them to a repeating 0.01 s tick that fills the bar, raises the stored level and replaces the
 * bets. Popup windows are queued and shown one at a time, pausing the slot while any is open, then
 * resuming it and running one queued after-action once the queue empties. Most members read
 * _dataManager, which Start takes from SaveDataManager.Instance only when that instance exists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	public GameObject main;
	
	public GameObject spinStart;
    public GameObject spinFree;
    public GameObject stopBtn;
    public GameObject stopBtn_auto;
	public UILabel spinLabel;
	
	public GameObject autoList;

    //章鱼机显示 
    public SlotBet slotBet;
    public Transform numFreeCount;

	//主界面上显示
	public Transform coins;
    public Transform gems;
    public numIcon coinNumIcon;
    public numIcon gemNumIcon;
	//用户等级
	public Transform level;
	public UISlider lvlProgress;
	public Transform progress;

    public Transform rewardCoins;
    public GameObject rewardCoinBar;

    public Transform poolCoins; //奖池/彩池

    public Transform jackpotTarget;
    public Transform jackpotcurr;

    public Transform autoPlayTimes;

	//商城
	public shopContor shop;
    public GameObject rewardMultiPrefab;

    public Cashprize cashprize;

    /// <summary>
    /// 小丑动画
    /// </summary>
    public Animator jackpotChartor;

    public GameObject btn_libao1;
    public GameObject libao_CW;
    public GameObject libao_6zhe;
    public GameObject libao_7zhe;
    public GameObject libao_8zhe;

    public GameObject newCodeFalg;

	public SlotHelp slotHelp;

    /// <summary>
    /// Shared save data; every count shown here is read from and written to it.
    /// </summary>
    private DataManager _dataManager;
    /// <summary>
    /// Index into the per-hero arrays (level, exp, poolCoins); Start fixes it to HeroId.ZHANGYU.
    /// </summary>
    private int _hero;
    
    /// <summary>
    /// Counter that credits coins to save data in steps; see DynamicUpdateUserCoin.
    /// </summary>
    private DynamicAddNum dynamicNum_userCoin;
    /// <summary>
    /// Counter that only redraws the reward bar; see DynamicUpdateRewardCoin.
    /// </summary>
    private DynamicAddNum dynamicNum_rewardCoin;

    private int nowCoins;
    private int newCoins;
    private TweenScale tsCoinBar;
    private TweenPosition tpCoinBar;

    public delegate void SpinClickedHandler();
    public event SpinClickedHandler SpinClickedEvent;
    public delegate void AutoSpinClickedHandler(int count);
    public event AutoSpinClickedHandler AutoSpinClickedEvent;

    /// <summary>
    /// Maps each auto-spin button to the number printed on its label, filled in Start.
    /// </summary>
    private Dictionary<GameObject, int> autoSpinMap = new Dictionary<GameObject, int>();

    private static UIManager me;
    public static UIManager Instance
    {
        get { return me; }
    }
    /// <summary>
    /// The first instance becomes Instance; any later copy destroys its own GameObject, so Instance
    /// keeps pointing at the first.
    /// </summary>
    void Awake()
    {
        if (me == null)
        {
            me = this;
        }
        else if (me != this)
        {
            GameObject.Destroy(gameObject);
        }
    }

	// Use this for initialization
	void Start () {
        autoList.SetActive(false);
        // A press held for one second toggles the auto-spin list; a shorter press is left to the
        // click handler.
        UIEventListener.Get(spinStart).onPress += onSpinButtonPressed;
        stopBtn.SetActive(false);
        stopBtn_auto.SetActive(false);

        foreach (var button in autoList.GetComponentsInChildren<UIButton>())
        {
            UIEventListener.Get(button.gameObject).onClick += onAutoSpinBtnClicked;
            // Keyed by the button object, so onAutoSpinBtnClicked can recover the count from the
            // sender; int.Parse throws if a label is not a plain integer.
            autoSpinMap[button.gameObject] = int.Parse(button.GetComponentInChildren<UILabel>().text);
        }

        if (SaveDataManager.Instance != null)
        {
            _dataManager = SaveDataManager.Instance._dataManager;
            _hero = (int)HeroId.ZHANGYU;
            
            UpdateCoinsNumShow(false);
            UpdateGemNumShow(false);
            UpdateLvlShow(false);

            // The reward label starts at zero and is hidden further down until ShowGetHint shows
            // it.
            CommonMethods.DspNumNGUI(0, rewardCoins, false, NumAlignType.Left);

            int poolCoin = _dataManager.poolCoins[_hero];
            CommonMethods.DspNumNGUI(poolCoin, poolCoins, true, NumAlignType.Left);

            
            CommonMethods.DspNumNGUI(_dataManager.jackpotPoint_3rd, jackpotcurr, true, NumAlignType.Right, 14f);
            CommonMethods.DspNumNGUI(SlotManager.JackpotTarget, jackpotTarget, true, NumAlignType.Left, 14f);

            // For saved data this usually gains no level and only sets the bar to the stored exp.
            UpdateLevel();

            var stTableItem = Tabletbl_lvup.Instance().FindItem(_dataManager.level[_hero]);
            // Bet choices come from the lvup row of the current level and are replaced on every
            // level-up in DynamicUpdataProgress.
            slotBet.SetBetData(stTableItem.m_bet1, stTableItem.m_bet2, stTableItem.m_bet3);
            
            if (_dataManager.freeLaba > 0)
            {
                spinFree.SetActive(true);
                UpdateFreeSpinShow();
            }
            else
                spinFree.SetActive(false);
        }

        shop.UpdateUICoin += UpdateCoinsNumShow;
        shop.UpdateUIGem += UpdateGemNumShow;
        shop.RewardMultiEvent += MultiReward;

        // The shop open and close hooks for the peak gift pack are attached only when the server's
        // PopGift switch is on.
        if (NetManager.Instance.SwitchState(NetSevSwitchType.PopGift))
        {
            shop.EnableEvt += ShowCWLibao;
            shop.DisableEvt += BindCWLibao;
        }
        
        dynamicNum_userCoin = DynamicNumMgr.Instance.GenItem();
        dynamicNum_userCoin.UpdateEvent += DynamicUpdateUserCoin;
        dynamicNum_rewardCoin = DynamicNumMgr.Instance.GenItem();
        dynamicNum_rewardCoin.UpdateEvent += DynamicUpdateRewardCoin;

        // BuyIapSucceed_1Libao sets Libao1Get to 1, so a bought one-time pack stays hidden on
        // later runs.
        if (_dataManager.Libao1Get == 1)
        {
            btn_libao1.SetActive(false);
        }

        rewardCoins.gameObject.SetActive(false);

        cashprize.EnableEvt += HideNewCodeFlag;
        cashprize.Init();

        libao_6zhe.SetActive(false);
        libao_7zhe.SetActive(false);
        libao_8zhe.SetActive(false);
        // The discount packs start hidden and are revealed once the server switches are known,
        // either now or when EndGetSwitchEvent fires.
        if (NetManager.Instance.HasGetSwitch)
        {
            SwitchStageNotify();
        }
        else
        {
            NetManager.Instance.EndGetSwitchEvent += SwitchStageNotify;
        }

    }

    /// <summary>
    /// Only reveals packs; a pack whose switch is off stays hidden as Start left it.
    /// </summary>
    void SwitchStageNotify()
    {
        //6折优惠礼包
        if (NetManager.Instance.SwitchState(NetSevSwitchType.TimeLimit_6Zhe))
        {
            libao_6zhe.SetActive(true);
        }
        //7折优惠礼包
        if (NetManager.Instance.SwitchState(NetSevSwitchType.TimeLimit_7Zhe))
        {
            libao_7zhe.SetActive(true);
        }
        //8折优惠礼包
        if (NetManager.Instance.SwitchState(NetSevSwitchType.TimeLimit_8Zhe))
        {
            libao_8zhe.SetActive(true);
        }
    }
    public void ShowNewCodeFlag()
    {
        newCodeFalg.SetActive(true);
    }
    public void HideNewCodeFlag()
    {
        newCodeFalg.SetActive(false);
    }
    void AutoListAction()
    {
        autoList.SetActive(!autoList.activeSelf);
    }
    /// <summary>
    /// A press starts a one-second timer that toggles the auto list; releasing before it fires
    /// cancels it, so a quick tap only spins.
    /// </summary>
    public void onSpinButtonPressed(GameObject go, bool state)
    {
        if (state)
        {
            Invoke("AutoListAction", 1f);
        }
        else
        {
            CancelInvoke("AutoListAction");
        }
    }
    public void onSpinButtonClicked()
    {
        if (SpinClickedEvent != null)
        {
            SpinClickedEvent();
        }
        autoList.SetActive(false);
    }
    public void onAutoSpinBtnClicked(GameObject btn)
    {
        autoList.SetActive(false);

        if (autoSpinMap.ContainsKey(btn))
        {
            // Example: a button labelled 10 gives count 9, which is both shown as the remaining
            // auto plays and passed to AutoSpinClickedEvent.
            int count = autoSpinMap[btn] - 1;
            UpdateAutoPlayTimes(count);

            if (AutoSpinClickedEvent != null)
            {
                AutoSpinClickedEvent(count);
            }
        }
    }
    /// <summary>
    /// Free with bAuto true changes nothing, which leaves the stop-auto button up between auto
    /// spins; Free without auto shows the free-spin button instead of spin while free spins remain.
    /// </summary>
    public void SetSpinButtonState(SlotState s, bool bAuto)
    {
        if (s == SlotState.Free)
        {
            if (!bAuto)
            {
                stopBtn.SetActive(false);
                stopBtn_auto.SetActive(false);
                if (_dataManager.freeLaba > 0)
                {
                    spinFree.SetActive(true);
                }
                else
                {
                    spinStart.SetActive(true);
                }
            }
        }
        else if(s == SlotState.Moving)
        {
            // Moving hides the spin and free-spin buttons and shows the stop button that matches
            // the mode.
            if (bAuto)
            {
                spinStart.SetActive(false);
                stopBtn.SetActive(false);
                stopBtn_auto.SetActive(true);
            }
            else
            {
                spinStart.SetActive(false);
                stopBtn.SetActive(true);
                stopBtn_auto.SetActive(false);
            }

            if (spinFree.activeSelf)
                spinFree.SetActive(false);
        }
    }
    public void UpdateCoinsNumShow(bool bShake)
    {
        CommonMethods.DspNumNGUI((int)_dataManager.coins, coins, bShake);
        coinNumIcon.UpdateIcon((int)_dataManager.coins);
    }
    public void UpdateGemNumShow(bool bShake = true)
    {
        CommonMethods.DspNumNGUI((int)_dataManager.gems, gems, bShake);
        gemNumIcon.UpdateIcon((int)_dataManager.gems);
    }
    public void UpdateLvlShow(bool bShake)
    {
        CommonMethods.DspNumNGUI(_dataManager.level[_hero], level, bShake);
    }

    public void UpdateFreeSpinShow()
    {
        CommonMethods.DspNumNGUI(_dataManager.freeLaba, numFreeCount, true, NumAlignType.Center, 14f);
    }

    /// <summary>
    /// Sets the target fill to curr/total and the number of full wraps, e.g. toEndCnd 1, curr 60,
    /// total 200 fills to the top, wraps once, then rises to 0.3. The tick repeats every 0.01 s
    /// until DynamicUpdataProgress cancels itself.
    /// </summary>
    public void UpdataLvlProgress(int toEndCnd, int curr, int total)
    {
        newProgressValue = (float)curr / (float)total;
        toEndCount = toEndCnd;
        InvokeRepeating("DynamicUpdataProgress", 0f, 0.01f);
    }
    /// <summary>
    /// Target fill for the level finally reached, from 0 to 1.
    /// </summary>
    private float newProgressValue;
    /// <summary>
    /// Level-ups still to animate; each wrap of the bar uses up one.
    /// </summary>
    private int toEndCount;
    private void DynamicUpdataProgress()
    {
        if (toEndCount > 0)
        {
            if (lvlProgress.value < 1f)
            {
                lvlProgress.value += 0.01f;
            }
            else
            {
                // Reaching full uses up one pending level, and the stored level is raised here
                // rather than in UpdateLevel, so save data trails the exp until the animation gets
                // there.
                lvlProgress.value = 0f;
                toEndCount--;
                _dataManager.level[_hero]++;
                UpdateLvlShow(true);
                var stTableItem = Tabletbl_lvup.Instance().FindItem(_dataManager.level[_hero]);

                // The reward count given to the effect is read from the new level's row.
                SlotEffectManager.Instance.PlayLevelUp(_dataManager.level[_hero], stTableItem.m_leveluprewardcount);

                slotBet.SetBetData(stTableItem.m_bet1, stTableItem.m_bet2, stTableItem.m_bet3);
            }
        }
        else if(newProgressValue > lvlProgress.value)
        {
            // With no wraps left the bar climbs to the target; it never moves down, so a target at
            // or below the current fill cancels the tick at once.
            lvlProgress.value += 0.01f;
        }
        else
        {
            CancelInvoke("DynamicUpdataProgress");
        }
        
        // The percent label shows the fill times 100, e.g. 0.3 shows 30.
        CommonMethods.DspNumNGUI((int)(lvlProgress.value*100), progress, false, NumAlignType.Right);
    }
    
    /// <summary>
    /// Non-positive amounts skip the popup and only run the reward counter at 10; positive ones go
    /// through the timed ShowGetHint sequence.
    /// </summary>
    public void UpdateRewardCoins(int coins)
    {
        if (coins <= 0)
        {
            dynamicNum_rewardCoin.Begin(coins);
            dynamicNum_rewardCoin.FastestUptate(10);
        }
        else
        {
            StartCoroutine(ShowGetHint(coins));
        }
    }
    /// <summary>
    /// Total of the running reward, added to the counter value by DynamicUpdateRewardCoin when the
    /// counter reports a non-positive factor.
    /// </summary>
    int rewardCoinCount;
    /// <summary>
    /// Wave effect, then 1 s later the reward counter starts and the bar appears, 0.3 s later the
    /// coin-fly effect and sound, 1 s later crediting of the player's coins starts, and 1 s later
    /// the bar hides: about 3.3 s in all.
    /// </summary>
    IEnumerator ShowGetHint(int coins)
    {
        rewardCoinCount = coins;

        SlotEffectManager.Instance.PlayEffWave();

        yield return new WaitForSeconds(1);

        dynamicNum_rewardCoin.Begin(coins);
        dynamicNum_rewardCoin.FastestUptate(20);
        CommonMethods.DspNumNGUI(1, rewardCoins, false, NumAlignType.Left);
        rewardCoins.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        SlotEffectManager.Instance.PlayCoinSuckup();
        SoundManager.Instance.PlaySoundOverlap(SoundType.game_coin_fly, false);

        yield return new WaitForSeconds(1);

        BeginDynamicUptateUserCoin(coins);
       
        yield return new WaitForSeconds(1);

        rewardCoins.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts crediting totalAdd to the player; the additions themselves happen in
    /// DynamicUpdateUserCoin as the counter steps.
    /// </summary>
    public void BeginDynamicUptateUserCoin(int totalAdd)
    {
        dynamicNum_userCoin.Begin(totalAdd);
        dynamicNum_userCoin.FastestUptate(40);
    }
    /// <summary>
    /// Each step's onceAdd goes into save data, so the stored balance grows step by step rather
    /// than all at once.
    /// </summary>
    public void DynamicUpdateUserCoin(int currCoin, int onceAdd, int factor)
    {
        _dataManager.UpdateCoinNum(onceAdd);
        UIManager.Instance.UpdateCoinsNumShow(false);
    }
    /// <summary>
    /// Runs FastestUptate on the user-coin counter with 10 instead of the 40 given when it began.
    /// </summary>
    public void FastestUptateCoin()
    {
        dynamicNum_userCoin.FastestUptate(10);
    }

    /// <summary>
    /// A positive factor shows the counter's own value; otherwise the shown value is offset by
    /// rewardCoinCount.
    /// </summary>
    public void DynamicUpdateRewardCoin(int currCoin, int onceAdd, int factor)
    {
        if (factor > 0)
        {
            CommonMethods.DspNumNGUI(currCoin, rewardCoins, false, NumAlignType.Left);
        }
        else
        {
            CommonMethods.DspNumNGUI(rewardCoinCount + currCoin, rewardCoins, false, NumAlignType.Left);
        }
    }

    
    /// <summary>
    /// Adds to this hero's pool in save data; the int cast drops the fraction, so 12.9 adds 12.
    /// </summary>
    public void UpdateJackpot(float addCoins)
    {
        _dataManager.poolCoins[_hero] += (int)addCoins;
        CommonMethods.DspNumNGUI(_dataManager.poolCoins[_hero], poolCoins, true, NumAlignType.Left);
    }

    /// <summary>
    /// Exp is always added, but levels are only recomputed below 99; the return is the summed
    /// level-up reward of the levels gained, or 0 at the cap.
    /// </summary>
    public int UpdateExp(int exp)
    {
        _dataManager.exp[_hero] += exp;
        if (_dataManager.level[_hero] < 99)
        {
            int rewardAll = UpdateLevel();
            return rewardAll;
        }

        return 0;
    }

    /// <summary>
    /// Walks the lvup table from the next level up while stored exp meets each row's m_levelupterm,
    /// adding up m_leveluprewardcount, then starts the bar animation. Example: level 5 and exp 360,
    /// with row 6 at 300 and row 7 at 500; row 6 passes (newLvl 6), row 7 fails, so one wrap is
    /// animated.
    /// </summary>
    private int UpdateLevel()
    {
        int currLvl = _dataManager.level[_hero];

        TableItemtbl_lvup stTableItem;
        
        int newLvl = currLvl;
        int rewardAll = 0;
        do
        {
            stTableItem = Tabletbl_lvup.Instance().FindItem(newLvl + 1);

            if (_dataManager.exp[_hero] >= stTableItem.m_levelupterm)
            {
                newLvl++;
                // Going past 99 clamps and stops, and the reward of that extra row is not added.
                if (newLvl > 99)
                {
                    newLvl = 99;
                    break;
                }

                rewardAll += stTableItem.m_leveluprewardcount;
            }
            else
            {
                break;
            }
        } while (true);

        var oldStTableItem = Tabletbl_lvup.Instance().FindItem(currLvl);
        var newStTableItem = Tabletbl_lvup.Instance().FindItem(newLvl);
        // stTableItem is the row the loop stopped on, the next unmet threshold, so lvlTerm is the
        // exp span of the level reached: 500 - 300 = 200 in the example.
        int lvlTerm = stTableItem.m_levelupterm - newStTableItem.m_levelupterm;
        // Exp earned inside the current level, e.g. 360 - 300 = 60, which gives a fill of 0.3; at
        // the level-99 cap the bar stops full.
        int currTerm = Mathf.Min(_dataManager.exp[_hero] - newStTableItem.m_levelupterm, lvlTerm);

        // Levels gained become bar wraps; the stored level itself is raised during the animation.
        int currLevelTotal = newLvl - currLvl;
        UpdataLvlProgress(currLevelTotal, currTerm, lvlTerm);

        return rewardAll;
    }

    public void UpdateJackpotPoint(int pointNum)
    {
        CommonMethods.DspNumNGUI(pointNum, jackpotcurr, true, NumAlignType.Right, 14f);
    }

    /// <summary>
    /// Only resets the two labels, with the pool label showing 100; save data is not changed here.
    /// </summary>
    public void ClearJackpot()
    {
        CommonMethods.DspNumNGUI(0, jackpotcurr, true, NumAlignType.Right, 14f);
        CommonMethods.DspNumNGUI(100, poolCoins, true, NumAlignType.Left);
    }

    /// <summary>
    /// Waits delay, fires the getPoint trigger, and 0.8 s later shows the stored jackpot points.
    /// </summary>
    public IEnumerator PlayJackpotCharctorAnim(float delay)
    {
        yield return new WaitForSeconds(delay);

        jackpotChartor.SetTrigger("getPoint");

        yield return new WaitForSeconds(0.8f);

        UpdateJackpotPoint(_dataManager.jackpotPoint_3rd);
    }

    public void UpdateAutoPlayTimes(int autoTimes)
    {
        CommonMethods.DspNumNGUI(autoTimes, autoPlayTimes, true);
    }

	/// <summary>
	/// Both add buttons open the same shop, each on its own tab.
	/// </summary>
	public void OnAddCoinButtonClicked()
	{
		shop.gameObject.SetActive(true);
		shop.setLabel(shopContor.labelType.COIN);
	}

    public void OnAddGemButtonClicked()
    {
        shop.gameObject.SetActive(true);
        shop.setLabel(shopContor.labelType.GEM);
    }

    private TweenScale cashprizeTS;
    /// <summary>
    /// Ignored unless the slot is idle; with the server's CashActivity switch on it shows the panel
    /// and replays its scale tween from the start, otherwise it shows a closed-activity tip.
    /// </summary>
    public void onCashprizeBtnClicked()
    {
        if(SlotManager.currentState != SlotState.Free)
        {
            return;
        }
        if (NetManager.Instance.SwitchState(NetSevSwitchType.CashActivity))
        {
            cashprize.gameObject.SetActive(true);
            if (cashprizeTS == null)
                cashprizeTS = cashprize.GetComponent<TweenScale>();
            cashprizeTS.ResetToBeginning();
            cashprizeTS.PlayForward();
        }
        else
        {
            Tooltip.Instance.ShowEasyTip(Words.activityServClosed);
        }
    }

    /// <summary>
    /// Each call builds a new reward popup under this object, fills it with the list's items, and
    /// returns it so a caller passing showNow false can Process it later.
    /// </summary>
    public RewardMulti MultiReward(List<RewardInfo> list, bool toTable, bool showNow)
    {
        GameObject rewardMultiGo = Instantiate(this.rewardMultiPrefab);
        RewardMulti rewardMulti = rewardMultiGo.GetComponent<RewardMulti>();

        rewardMultiGo.transform.parent = transform;
        rewardMultiGo.transform.localPosition = Vector3.zero;

        rewardMulti.Reset();

        rewardMulti.SetTitleForMission(false);

        rewardMulti.ToTable = toTable;
        rewardMulti.UpdateUICoin += UpdateCoinsNumShow;
        rewardMulti.UpdateUIGem += UpdateGemNumShow;
        rewardMulti.SetManagers(SlotManager.Instance._bdm, _dataManager, SlotManager.Instance._hero);

        foreach (var item in list)
        {
            rewardMulti.AddItem(item.type, item.count, false);
        }

        if (showNow)
        {
            rewardMulti.Process();
            rewardMulti.SetMaskVisiable(true);//转盘结束立刻弹出的峰值选择翻倍窗口时需要马上检查遮罩 否则刚SPIN完很快结束点击就会被无视了  
        }

        return rewardMulti;
    }
    #region 一次性礼包1
    /// <summary>
    /// The purchase goes through IAPManager, and the grant runs only in the success callback.
    /// </summary>
    public void on1LibaoBuyButtonClicked()
    {
        IAPManager.Instance.BuyIap(IAPManager.IapType.Gift_RMB1
           , BuyIapSucceed_1Libao);
    }
    public void BuyIapSucceed_1Libao()
    {
        _dataManager.UpdateCoinNum(200);
        UpdateCoinsNumShow(true);
        _dataManager.updateSkill1Num(1);
        _dataManager.updateSkill2Num(1);
        Debug.Log("buy 1Libao success");

        // Hiding the button and setting Libao1Get keeps the pack from being offered again.
        btn_libao1.SetActive(false);
        _dataManager.Libao1Get = 1;
		BuriedPoint.Collect1Libao1Point();
    }

    #endregion

    #region 峰值礼包
    TweenScale tsCWLibao;
    public void ShowCWLibao()
    {
        libao_CW.SetActive(true);
        if (tsCWLibao == null)
            tsCWLibao = libao_CW.GetComponent<TweenScale>();
        tsCWLibao.ResetToBeginning();
        tsCWLibao.PlayForward();
    }
    /// <summary>
    /// Adds ShowCWLibao back only when EnableEvt has no handlers, so repeated closes don't stack
    /// copies.
    /// </summary>
    void BindCWLibao()
    {
        if (shop.EnableEvt == null)
        {
            shop.EnableEvt += ShowCWLibao;
        }
    }
    public void onCWLibaoBuyButtonClicked()
    {
        IAPManager.Instance.BuyIap(IAPManager.IapType.Gift_CW
            , BuyIapSucceed_CWLibao);
    }
    public void BuyIapSucceed_CWLibao()
    {
        _dataManager.UpdateCoinNum(500);
        UpdateCoinsNumShow(true);
        _dataManager.UpdateGemsNum(168);
        UpdateGemNumShow(true);
        _dataManager.updateSkill1Num(5);
        _dataManager.updateSkill2Num(3);
        Debug.Log("buy CWLibao success");
    }

    #endregion

    #region 六折礼包
    public void on6zheLibaoBuyButtonClicked()
    {
        IAPManager.Instance.BuyIap(IAPManager.IapType.Gift6zhe
            , BuyIapSucceed_6zheLibao);
    }
    public void BuyIapSucceed_6zheLibao()
    {
        _dataManager.UpdateGemsNum(100);
        UpdateGemNumShow(true);
    }
    #endregion
    #region 七折礼包
    public void on7zheLibaoBuyButtonClicked()
    {
        IAPManager.Instance.BuyIap(IAPManager.IapType.Gift7zhe
            , BuyIapSucceed_7zheLibao);
    }
    /// <summary>
    /// Grants skills only; no label is redrawn here.
    /// </summary>
    public void BuyIapSucceed_7zheLibao()
    {
        _dataManager.updateSkill1Num(12);
        _dataManager.updateSkill2Num(12);
    }
    #endregion
    #region 八折礼包
    public void on8zheLibaoBuyButtonClicked()
    {
        IAPManager.Instance.BuyIap(IAPManager.IapType.Gift8zhe
            , BuyIapSucceed_8zheLibao);
    }
    public void BuyIapSucceed_8zheLibao()
    {
        _dataManager.UpdateGemsNum(218);
        _dataManager.updateSkill1Num(5);
        _dataManager.updateSkill2Num(5);
        UpdateGemNumShow(true);
    }
    #endregion

    /// <summary>
    /// Stops the button pulse tweens and snaps their scale to 1 so no button freezes mid-pulse;
    /// stopBtn_auto is left alone, and Resume re-enables the tweens without resetting scale.
    /// </summary>
    public void Pause()
    {
        spinStart.GetComponent<TweenScale>().enabled = false;
        spinFree.GetComponent<TweenScale>().enabled = false;
        stopBtn.GetComponent<TweenScale>().enabled = false;

        spinStart.transform.localScale = Vector3.one;
        spinFree.transform.localScale = Vector3.one;
        stopBtn.transform.localScale = Vector3.one;
    }

    public void Resume()
    {
        spinStart.GetComponent<TweenScale>().enabled = true;
        spinFree.GetComponent<TweenScale>().enabled = true;
        stopBtn.GetComponent<TweenScale>().enabled = true;

    }

    #region OrderlyWidow
    /// <summary>
    /// One orderly and one normal window are tracked as showing, and the queue waits while either
    /// is set.
    /// </summary>
    private GameObject currShowOrderlyWnd;
    private GameObject currShowNormalWnd;
    private List<OrderlyWindow> windowList = new List<OrderlyWindow>();

    /// <summary>
    /// True while a window is open or any window waits in the queue.
    /// </summary>
    public bool HasOrderlyWindowToShow()
    {
        if (currShowOrderlyWnd == null && OrderlyWndCount() == 0)
            return false;
        else
            return true;
    }

    private int OrderlyWndCount()
    {
        return windowList.Count;
    }

    /// <summary>
    /// Calls are dropped while this object is inactive, and bFront jumps the queue. Showing starts
    /// at once only if no window is open; otherwise ClearCurrWindow moves the queue on.
    /// </summary>
    public void AddWindowToShowList(OrderlyWindow wnd, bool bFront = false)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (bFront)
        {
            windowList.Insert(0, wnd);
        }
        else
        {
            windowList.Add(wnd);
        }

        if (currShowNormalWnd == null && currShowOrderlyWnd == null)
        {
            StartCoroutine(ShowOrderlyWindow());
        }
    }
    /// <summary>
    /// Windows call this when they open: it records the window in the slot matching its type,
    /// cancels the pending advertisement delay and pauses the slot.
    /// </summary>
    public void SetCurrWindow(GameObject wnd)
    {
        if (wnd.GetComponent<OrderlyWindow>() != null)
            currShowOrderlyWnd = wnd;
        else
            currShowNormalWnd = wnd;

        if (logicManager.Instance != null)
        {
            logicManager.Instance.CancelAvertiseDelay();
        }
        SlotManager.Instance.Pause();
    }
    /// <summary>
    /// Clears the slot only if wnd is the one recorded there, then tries to show the next queued
    /// window.
    /// </summary>
    public void ClearCurrWindow(GameObject wnd)
    {
        if (logicManager.Instance != null)
        {
            logicManager.Instance.CancelAvertiseDelay();
        }
        if (!gameObject.activeSelf)
        {
            return;
        }
        OrderlyWindow window = wnd.GetComponent<OrderlyWindow>();
        if (window != null)
        {
            if (currShowOrderlyWnd == wnd)
                currShowOrderlyWnd = null;
        }
        else
        {
            if (currShowNormalWnd == wnd)
                currShowNormalWnd = null;
        }
        StartCoroutine(ShowOrderlyWindow());
    }

    /// <summary>
    /// Does one step: nothing while a window is open; with an empty queue it resumes the slot, or
    /// disables touch input while gift gems are being given, and runs one after-window action;
    /// otherwise it takes the queue head.
    /// </summary>
    private IEnumerator ShowOrderlyWindow()
    {
        if (currShowOrderlyWnd != null || currShowNormalWnd != null)
        {
            yield return null;
        }
        else if (windowList.Count == 0)
        {
            if (GemManager.isGiftGemGiving)
            {
                EasyTouch.SetEnabled(false);
            }
            else
            {
                SlotManager.Instance.Resume();
            }
            CheckAfterWndAction();
            yield return null;
        }
        else
        {
            OrderlyWindow wnd = windowList[0];
            // The head is marked current before the wait, so another call in the meantime sees a
            // window open and does nothing.
            currShowOrderlyWnd = wnd.gameObject;
            // Only an inactive window is processed, after 0.05 s and a check that it is still the
            // head; it leaves the queue only when processed.
            if (!wnd.gameObject.activeSelf)
            {
                yield return new WaitForSeconds(0.05f);
                if (windowList.Count == 0 || currShowOrderlyWnd != windowList[0].gameObject)//规避重复show 加个验证
                {
                    yield return null;
                }
                else
                {
                    wnd.Process();
                    windowList.Remove(wnd);
                }
            }
        }
    }
    #endregion
    #region 所有Show窗口关闭后弹出额外提示窗口
    /// <summary>
    /// First-in, first-out list of actions for after the popups; CheckAfterWndAction runs and
    /// removes one per call.
    /// </summary>
    List<System.Action> AfterWndShowActions = new List<System.Action>();
    public void AddAfterWndAction(System.Action action)
    {
        AfterWndShowActions.Add(action);
    }
    public void CheckAfterWndAction()
    {
        if (AfterWndShowActions.Count > 0)
        {
            AfterWndShowActions[0]();
            AfterWndShowActions.RemoveAt(0);
        }
    }
	#endregion
	
}
