/*
 * Runs the start screen, where the player picks a stage. Awake sets the static Instance and makes
 * sure the save data manager exists. Start reads the shared DataManager, adds offline coin
 * recovery, draws the counters, scrolls to a stage page, sets each stage's lock visuals, and wires
 * the sign, gift, guide, server-switch and IAP events. Swiping calls onDragFinished, which sets
 * stagePageIdx, the page that the unlock and enter actions read. Gift popups close into either
 * EnterScene or ShowStartActivity; purchase results add coins, gems, skills or keys and refresh
 * the counters, and pause, focus loss and quit save the data.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class UIManagerForStartScene : MonoBehaviour
{
    public GameObject btnHero1;
    /// <summary>
    /// 引导Toast
    /// </summary>
    public UILabel des;
    /// <summary>
    /// Per-page description labels; onDragFinished shows exactly one of these for pages 0 to 2 and
    /// fills it with that page's text.
    /// </summary>
    public UILabel des0;
    public UILabel des1;
    public UILabel des2;
    public GameObject startBtn;
    public Transform poolcoins0 = null;
    public Transform poolcoins1 = null;
    public Transform poolcoins2 = null;
    public Transform numLv_hero0 = null;
    public Transform numLv_hero1 = null;
    public Transform numLv_hero2 = null;
    public Transform userCoins = null;
    public Transform userGems = null;
    public GameObject stage3Panel;

    public GameObject[] page;

    private DataManager _datamanager;
    /// <summary>
    /// Scroll offsets per stage page, used with UIScrollView.MoveRelative in Start: page 0 stays
    /// put, page 1 moves by -650 and page 2 by +650 on x.
    /// </summary>
    private int[] stageOffset = { 0, -650, 650 };
    public GameObject closeSettingScreen;
    public GameObject ghh;
    public GameObject quitScreen;
    public GameObject[] stageWidgets;    //stage底纹和各个label
    public GameObject[] stagesNormal; //刚进入游戏界面stage画面
    public GameObject[] stagesLocked; //刚进入游戏界面stage画面 灰色锁上画面
    public GameObject[] canUnlocks;
    public GameObject[] cannotUnlocks;

    
    /// <summary>
    /// Index of the centred stage page, 0 to 2, indexing page, stageWidgets, stageAnim,
    /// stageLockInfos and coinLimitToStage; it is set in Start and onDragFinished, and EnterScene
    /// casts it to HeroType.
    /// </summary>
    public int stagePageIdx;
    public SoundSetting soundSetting;
    public Animator[] stageAnim;

    public Sign sign;
    public TweenScale signBtnTs;
    public startCollectionItems collectionItems;

    public GameObject rewardMultiPrefab;

    private BaseDataManager _bdm;

    public UITexture _uitextureBg;
    public Texture[] _texturebgs;
    public TeachView slideGuide;
    public GameObject effectCamera;

    //礼包
    public GameObject libao_1RMB;
    public GameObject libao_CW;

    public StartActivity startActivity;

    /// <summary>
    /// Set in Awake to the latest instance; it is never cleared here, so after this object is
    /// destroyed it still points at the destroyed component.
    /// </summary>
    public static UIManagerForStartScene Instance = null;

    //充值活动
    public GameObject showDailyTip;
    public GameObject btn_doubleLibao;
    public GameObject showCash;
    /// <summary>
    /// Awake runs before Start, so the SaveDataManager fallback here is in place before Start reads
    /// its _dataManager.
    /// </summary>
    void Awake()
    {
        Instance = this;
        //主动实例化SaveDataManager ，防止直接进入该场景 加载为null
        if (SaveDataManager.Instance == null)
        {
            // Only when no SaveDataManager exists yet, the prefab is loaded from Resources, and
            // Init is called on the instance it registers.
            Instantiate(Resources.Load("Prefab/SaveDataManager"));
            SaveDataManager.Instance.Init();
        }
        _bdm = new BaseDataManager();
        _bdm.Init();

        // Keeps the scene's SoundManager object alive across scene loads.
        DontDestroyOnLoad(GameObject.Find("SoundManager"));

        // The more-game button is hidden unless the platform reports the feature;
        // OnMoveGameClicked checks the same flag again.
        if(!PlatformInterface.getInstance().isMoreGame())
        {
            transform.Find("btn_moregame").gameObject.SetActive(false);
        }
    }

	// Use this for initialization
	void Start ()
	{
	    // Every later step in Start reads or writes this DataManager, so it must be fetched first.
	    _datamanager = SaveDataManager.Instance._dataManager;
	    // onDragFinished then runs each time the scroll view centres a child page;
	    // checkOlderBuyIapResult receives the results of order checks started by
	    // IAPManager.CheckOrder.
	    ghh.GetComponent<UICenterOnChild>().onCenter += onDragFinished;
        IAPManager.Instance.onCherkOrderResult += checkOlderBuyIapResult;

        initmusic_sound();

        // Stages 0 and 2 have their lock entry forced to 1 on every start, the same value
        // UnLockStage writes, so only stage 1 goes through the unlock flow.
        _datamanager.stageLockInfos[0] = 1;
        _datamanager.stageLockInfos[2] = 1;

        // InitCollectionSuits must run after _datamanager is set, because it parses suitData.
        InitCollectionSuits();


        //地宫shuju
        CommonMethods.DspNumNGUI(_datamanager.poolCoins[0], poolcoins0, false, NumAlignType.Center, 18);
        CommonMethods.DspNumNGUI(_datamanager.poolCoins[1], poolcoins1, false, NumAlignType.Center, 18);
        CommonMethods.DspNumNGUI(_datamanager.poolCoins[2], poolcoins2, false, NumAlignType.Center, 18);
        CommonMethods.DspNumNGUI(_datamanager.level[0], numLv_hero0, false, NumAlignType.Center, 18);
        CommonMethods.DspNumNGUI(_datamanager.level[1], numLv_hero1, false, NumAlignType.Center, 18);
        CommonMethods.DspNumNGUI(_datamanager.level[2], numLv_hero2, false, NumAlignType.Center, 18);
        CommonMethods.DspNumNGUI((int)_datamanager.gems, userGems, false, NumAlignType.Left, 18);
        // Offline coin recovery is added here, before the initial page choice and the SetStage
        // loop below, which both compare coins with coinLimitToStage.
        initUserCoins();

        soundSetting.InitData(_datamanager);

        // Coming back from scene index 2 scrolls to page 2 by its offset; stagePageIdx itself is
        // left unchanged here.
        if ( _datamanager.LastSceneIndex == 2 )
        {

            var uiCenterOnChild = ghh.transform.parent.GetComponent<UIScrollView>();

            if(uiCenterOnChild != null)
            {
                uiCenterOnChild.MoveRelative(new Vector3(stageOffset[2],0));
                
            }

        }
        else
        {

            // Otherwise the loop picks the highest stage below the last one whose coin threshold
            // is met. With three thresholds it tries index 1 first: if coins reach
            // coinLimitToStage[1] it scrolls -650 and selects page 1, otherwise it tests index 0.
            // If no threshold is met, nothing moves and stagePageIdx keeps its value.
            for (int i = _datamanager.coinLimitToStage.Length - 2; i >= 0; i--)
            {
                if ((int)_datamanager.coins >= _datamanager.coinLimitToStage[i])
                {           //点击位移
                    var uiCenterOnChild = ghh.transform.parent.GetComponent<UIScrollView>();

                    if (uiCenterOnChild != null)
                    {
                        uiCenterOnChild.MoveRelative(new Vector3(stageOffset[i], 0));
                        stagePageIdx = i;
                        if (_uitextureBg != null)
                        {
                            _uitextureBg.mainTexture = _texturebgs[stagePageIdx];
                        }
                    }
                    break;
                }
            }
        }

        //置石
        for (int i = 1; i <= 3; i++)
            SetStage(i);

        // Sign rewards are shown through MultiReward. The handlers are attached before sign.Init,
        // so any event raised during Init is not missed.
        sign.DailySignRewardEvent += DailySignReward;
        sign.TotalSignRewardEvent += TotalSignReward;

        sign.Init();

        unityPlatformMessageHandle.InitSelf();


        // The first-entry flag is still true at this point, because TaoLu1 clears it. Once the
        // start activity is disabled, the slide guide is shown.
        if (_datamanager.bFirstEnterStartScene)
        {
            startActivity.DisableEvent += ShowGuideTeach; 
            TaoLu1();
        }

        // The slot stage is hidden until the server switch says otherwise. SwitchStageNotify runs
        // now if the switches are already known, or later through EndGetSwitchEvent.
        SetSlotStageVisiable(false);
        if (btn_doubleLibao != null)
        {
            btn_doubleLibao.SetActive(false);
        }


        if (NetManager.Instance.HasGetSwitch)
        {
            SwitchStageNotify();    
        }
        else
        {
            NetManager.Instance.EndGetSwitchEvent += SwitchStageNotify;
        }


		// All three description labels stay hidden until the first onDragFinished call shows the
		// one for the centred page.
		des0.gameObject.SetActive(false);
		des1.gameObject.SetActive(false);
		des2.gameObject.SetActive(false);

	    // The foundation table is always loaded from the Android/EN folder under
	    // streamingAssetsPath, whatever the platform.
	    string configPathPrefix = Application.streamingAssetsPath + "/Config/Android/EN/";
        Tabletbl_fundation.Instance().Load(configPathPrefix + "tbl_fundation.dat", true);

	}

    /// <summary>
    /// Runs once the server switches are known. It reveals the slot stage when its switch is on and
    /// asks IAPManager to check orders. It schedules showCashMenu half a second later only if both
    /// the cash and slot switches are on and the cash popup has not yet been shown.
    /// </summary>
    private void SwitchStageNotify()
    {
        if(NetManager.Instance.SwitchState(NetSevSwitchType.SlotStage)) SetSlotStageVisiable(true);
        IAPManager.Instance.CheckOrder();
        if (btn_doubleLibao != null)
        {
            btn_doubleLibao.SetActive(false);
        }

        if (NetManager.Instance.SwitchState(NetSevSwitchType.CashActivity) &&
            NetManager.Instance.SwitchState(NetSevSwitchType.SlotStage))
        {
            if (!_datamanager.showCash)
            {
                Invoke("showCashMenu", 0.5f);
            }
        }
    }


    /// <summary>
    /// Shows or hides the slot stage panel and page 2's parent. Hiding it also shifts page 0's
    /// parent to local x -35; showing it moves it back to 0.
    /// </summary>
    private void SetSlotStageVisiable(bool bVisiable)
    {
        if (bVisiable)
        {
            stage3Panel.SetActive(true);
            page[2].transform.parent.gameObject.SetActive(true);
            page[0].transform.parent.SetLocalPositionX(0);
        }
        else
        {
            stage3Panel.SetActive(false);
            page[2].transform.parent.gameObject.SetActive(false);
            page[0].transform.parent.SetLocalPositionX(-35);
        }
    }

    /// <summary>
    /// Shows the gift popup. It is called from Start on first entry, from the first start-button
    /// click and from closeDailyMenu. The first-entry flag is cleared before the PopGift check, so
    /// it stays cleared even when no popup is shown.
    /// </summary>
    private void TaoLu1()
    {
        _datamanager.bFirstEnterStartScene = false;
        if (!NetManager.Instance.SwitchState(NetSevSwitchType.PopGift))
        {
            return;
        }
        // Libao1Get is 0 until the first gift is bought; once it is set, the second gift is shown
        // instead and the first popup object is destroyed.
        if (_datamanager.Libao1Get == 0)
        {
            libao_1RMB.SetActive(true);
            if (ts1Libao == null)
            {
                ts1Libao = libao_1RMB.GetComponent<TweenScale>();
            }
            ts1Libao.ResetToBeginning();
            ts1Libao.PlayForward();

            // Closing the popup leads into the stage when the start button opened it, and into the
            // start activity otherwise. The handler is unsubscribed again in EnterScene,
            // ShowStartActivity or the buy handlers.
            if (bFirstClickedStartBtn)
            {
                libao_1RMB.GetComponent<DisableEvent>().DisableEvt += EnterScene;
            }
            else
            {
                libao_1RMB.GetComponent<DisableEvent>().DisableEvt += ShowStartActivity;
            }
        }
        else
        {
            // After this Destroy, libao_1RMB refers to a destroyed object, so only the second gift
            // popup can appear again.
            Destroy(libao_1RMB);
            libao_CW.SetActive(true);
            if (tsCWLibao == null)
            {
                tsCWLibao = libao_CW.GetComponent<TweenScale>();
            }
            tsCWLibao.ResetToBeginning();
            tsCWLibao.PlayForward();

            if (bFirstClickedStartBtn)
            {
                libao_CW.GetComponent<DisableEvent>().DisableEvt += EnterScene;
            }
            else
            {
                libao_CW.GetComponent<DisableEvent>().DisableEvt += ShowStartActivity;
            }
        }
    }

    /// <summary>
    /// Opens the start activity with its scale tween, and only when it is not already active. It
    /// also detaches itself from both gift popups so that closing one later does not call it again.
    /// </summary>
    public void ShowStartActivity()
    {
        if (!startActivity.gameObject.activeSelf)
        {
            startActivity.gameObject.SetActive(true);
            startActivity.GetComponent<TweenScale>().ResetToBeginning();
            startActivity.GetComponent<TweenScale>().PlayForward();
        }
        if (ts1Libao != null)
        {
            ts1Libao.GetComponent<DisableEvent>().DisableEvt -= ShowStartActivity;
        }
        if (tsCWLibao != null)
        {
            tsCWLibao.GetComponent<DisableEvent>().DisableEvt -= ShowStartActivity; 
        }
    }

    /// <summary>
    /// Subscribed to startActivity.DisableEvent on first entry. The PlayerPrefs key
    /// "TeachView_SlideToStage" records a finished guide: 0 or missing shows the slide guide, and
    /// any other value destroys it unused.
    /// </summary>
    public void ShowGuideTeach()
    {
        if (PlayerPrefs.GetInt("TeachView_" + TeachType_View.SlideToStage.ToString(), 0) == 0)
        {
            slideGuide.gameObject.SetActive(true);
            slideGuide.EndEvent += EndGuideTeach;
        }
        else
        {
            Destroy(slideGuide.gameObject);
        }

        // Unsubscribing here makes the guide check run once per subscription.
        startActivity.DisableEvent -= ShowGuideTeach;
    }

    /// <summary>
    /// Marks the slide guide as seen so it never shows again on this device, then removes it.
    /// </summary>
    private void EndGuideTeach(TeachView sender)
    {
        PlayerPrefs.SetInt("TeachView_"+TeachType_View.SlideToStage.ToString(),1);
        Destroy(slideGuide.gameObject);
    }


    //签到弹窗
    private void CheckSign()
    {
        // The sign popup opens only while the daily sign flag is 0.
        if (SaveDataManager.Instance._dataManager.dailySigned == 0)
        {
            sign.gameObject.SetActive(true);
            TweenScale ts = sign.GetComponent<TweenScale>();
            ts.ResetToBeginning();
            ts.PlayForward();
        }
    }

    //进入页面刷新玩家金币数量
    private void initUserCoins()
    {

        // Offline recovery runs only on the first start-screen entry of a launch, while the flag
        // is still true. The recovery values come from the settings table plus the hero suit
        // bonuses.
        if (_datamanager.bFirstEnterStartScene) //刚进入游戏
        {
            var otherSetting = new OtherSettingBaseData();
            otherSetting.InitDataByTable(true);
            _datamanager.coinRecoverNum = otherSetting.coinRecoverNum;
            // The hero-0 suit count raises the coin cap by 10 per piece, up to 110; for example 5
            // pieces add 50, and 12 pieces would add 120, which is capped to 110.
            var hero1AddLimit = _datamanager.Hero0Suit[0]*10 >= 110 ? 110 : _datamanager.Hero0Suit[0]*10;
            _datamanager.coinRecoverLimit = otherSetting.coinRecoverLimit + hero1AddLimit;
            // The hero-1 suit count shortens the recovery interval by 2 seconds per piece, up to
            // 20; for example 4 pieces take 8 seconds off.
            var hero2AddTime = _datamanager.Hero1Suit[0]*2 >= 20 ? 20: _datamanager.Hero1Suit[0]*2;
            _datamanager.coinRecoverTimer = otherSetting.coinRecoverTime - hero2AddTime;
            // Recovery only fills up to the cap; coins at or above coinRecoverLimit are left as
            // they are.
            if ((int)_datamanager.coins < _datamanager.coinRecoverLimit)
            {
                int num = _datamanager.coinRecoverLimit - (int)_datamanager.coins;
                // lastCoinTick is read as DateTime ticks and compared with local Now to get the
                // elapsed offline time.
                System.DateTime oldTime = new System.DateTime(_datamanager.lastCoinTick);
                System.DateTime newTime = System.DateTime.Now;
                TimeSpan tempTs = newTime.Subtract(oldTime);
                var tempSec = (float)tempTs.TotalSeconds;
                // Only whole recovery intervals count, and the grant is clamped to the gap. For
                // example, limit 100 and coins 70 give a gap of 30; 600 s at a 60 s interval gives
                // 10 ticks, and 10 ticks of 5 coins is 50, which is clamped to 30.
                int addNum = (int)(tempSec / _datamanager.coinRecoverTimer);
                int addCoin = addNum * _datamanager.coinRecoverNum > num ? num : addNum * _datamanager.coinRecoverNum;
                _datamanager.coins += addCoin;
            }
        }    
    // The counter is drawn whether or not recovery ran.
    CommonMethods.DspNumNGUI((int)_datamanager.coins, userCoins, false, NumAlignType.Left, 18);    
    }

    //游戏刚进入播放背景音乐 音效
    private void initmusic_sound()
    {
        // The music setting 1 plays the background loop and turns effect sound on; any other value
        // stops the music and mutes effects.
        if (_datamanager.music == 1)
        {
            SoundManager.Instance.PlayMusicSound(soundSetting.bgMusicType, true);
            SoundManager.Instance.IsPlayFxVolume(true);
        }
        else
        {
            SoundManager.Instance.StopMusicSound(soundSetting.bgMusicType);
            SoundManager.Instance.IsPlayFxVolume(false);
        }
    }

    //滑动城市位移刷新
    private void onDragFinished(GameObject obj)
    {
       
        // The page index comes from the last character of the centred child's name, read as a
        // 1-based digit. For example, a name ending in "2" gives index 1; a name not ending in a
        // digit makes int.Parse throw.
        string name = ghh.GetComponent<UICenterOnChild>().centeredObject.name;

        int t = int.Parse(name.Substring(name.Length - 1, 1)) - 1;

        // The background texture and the slide sound change only when the page really changed; the
        // visibility refresh below runs on every centre event.
        if (stagePageIdx != t)
        {
            if (_uitextureBg != null)
            {
                _uitextureBg.mainTexture = _texturebgs[t];
            }
            SoundManager.Instance.PlaySoundOverlap(SoundType.sys_slide);
            stagePageIdx = t;
        }

        // Every page, widget set and stage loop animation is reset first, so that only the current
        // page's entries are turned back on.
        foreach (var i in page)
            i.SetActive(false);

        foreach (var i in stageWidgets)
            i.SetActive(false);

        foreach (var i in stageAnim)
            i.SetBool("bLooping", false);

        page[stagePageIdx].SetActive(true);
        stageWidgets[stagePageIdx].SetActive(true);

        //刷新按钮状态
        var isLocked = _datamanager.stageLockInfos[stagePageIdx] == 1;

        // The start button pulses, is shown in colour and loops its stage animation only when the
        // lock entry is 1 and coins reach the threshold; otherwise it is grayed and its tween
        // stops.
        var noMoney = (int)_datamanager.coins < _datamanager.coinLimitToStage[stagePageIdx];

        if (isLocked && !noMoney)
        {
            startBtn.GetComponent<TweenScale>().enabled = true;
            GrayUIController.Instance.ChangeUISpriteToGray(startBtn.GetComponent<UISprite>(), false, true);
            stageAnim[stagePageIdx].SetBool("bLooping", true);
        }
        else
        {
            startBtn.GetComponent<TweenScale>().enabled = false;
            GrayUIController.Instance.ChangeUISpriteToGray(startBtn.GetComponent<UISprite>(), true, true);
        }



		// Only indexes 0 to 2 have a description; any other index leaves all three labels in their
		// previous state.
		if (0 == stagePageIdx) 
		{
			des0.gameObject.SetActive (true);
			des1.gameObject.SetActive (false);
			des2.gameObject.SetActive (false);
			des0.text = Words.stageDes0;
		}
		else if (1 == stagePageIdx) 
		{
			des0.gameObject.SetActive (false);
			des1.gameObject.SetActive (true);
			des2.gameObject.SetActive (false);
			des1.text = Words.stageDes1;
		}
		else if(2 == stagePageIdx)
		{
			des0.gameObject.SetActive (false);
			des1.gameObject.SetActive (false);
			des2.gameObject.SetActive (true);
			des2.text = Words.stageDes2;
		}



        Debug.Log("stagePageIdx==================" + stagePageIdx);

    }

    //解锁蒙层
    public void OnLockMaskClick()  //1 有锁 没钱帮助购买 2有锁有钱解锁 3无锁没钱
    {

        // An entry of 0 is a locked stage. With enough coins it plays the unlock animation, runs
        // UnLockStage after 1 s and plays the sound at 0.45 s, so the sound falls inside the
        // animation. Without enough coins it shows the lock tip.
        if (_datamanager.stageLockInfos[stagePageIdx] == 0)
        {
            if ((int)_datamanager.coins >= _datamanager.coinLimitToStage[stagePageIdx])
            {
                canUnlocks[stagePageIdx].GetComponent<Animator>().SetTrigger("unlock");
                StartCoroutine(UnLockStage(1f));
                Invoke("PlayUnlockSound", 0.45f);
            }
            else
            {
                Tooltip.Instance.ShowEasyTip(Words.stageLockInfo[stagePageIdx]);
            }
        }

        else
        {
            // An unlocked stage with too few coins shows the condition tip; an unlocked,
            // affordable stage does nothing here.
            if ((int)_datamanager.coins < _datamanager.coinLimitToStage[stagePageIdx])
            {
                Tooltip.Instance.ShowEasyTip(Words.stageCondition[stagePageIdx]);
            }
        }

    }

    private void PlayUnlockSound()
    {
        SoundManager.Instance.PlaySoundOverlap(SoundType.sys_unlock);
    }

    /// <summary>
    /// The unlock is delayed by the given number of seconds so the animation can finish before the
    /// locked art is swapped for the normal art.
    /// </summary>
    private IEnumerator UnLockStage(float delay)
    {
        // The page is taken before the delay, so swiping during that second still unlocks the
        // page that was tapped.
        int page = stagePageIdx;
        yield return new WaitForSeconds(delay);

        canUnlocks[page].SetActive(false);
        stagesLocked[page].SetActive(false);
        stagesNormal[page].SetActive(true);

        // The new lock state is saved at once, so the unlock survives even if the app is closed
        // before the next save.
        _datamanager.stageLockInfos[page] = 1;
        _datamanager.SaveStageLockData();

        // The start button is re-enabled in colour with its collider and pulse, whichever page is
        // centred by then.
        GrayUIController.Instance.ChangeUISpriteToGray(
            startBtn.GetComponent<UISprite>(), false, true);
        startBtn.GetComponent<BoxCollider>().enabled = true;
        startBtn.GetComponent<TweenScale>().enabled = true;
    }

    /// <summary>
    /// Becomes true on the first start click while the PopGift switch is on. It decides whether
    /// closing a gift popup, or a successful gift purchase, enters the stage or only opens the
    /// start activity.
    /// </summary>
    private bool bFirstClickedStartBtn = false;
    /// <summary>
    /// The first click, when the switch is on, opens the gift popup instead of entering. Closing or
    /// buying that popup then reaches EnterScene through the subscriptions set up in TaoLu1.
    /// </summary>
    public void btnStartClick()
    {
        if (!bFirstClickedStartBtn && NetManager.Instance.SwitchState(NetSevSwitchType.PopGift))
        {
            bFirstClickedStartBtn = true;
            TaoLu1();
            return;
        }
        EnterScene();
    }

    /// <summary>
    /// Detaching EnterScene from both popups first stops a popup closing later from entering the
    /// stage a second time.
    /// </summary>
    private void EnterScene()
    {
        if (ts1Libao != null)
        {
            ts1Libao.GetComponent<DisableEvent>().DisableEvt -= EnterScene;
        }
        if (tsCWLibao != null)
        {
            tsCWLibao.GetComponent<DisableEvent>().DisableEvt -= EnterScene;
        }

        // A locked stage that cannot be afforded shows the lock tip and stops; a locked stage that
        // can be afforded falls through with no scene change.
        if (_datamanager.stageLockInfos[stagePageIdx] == 0)
        {
            if ((int) _datamanager.coins < _datamanager.coinLimitToStage[stagePageIdx])
            { //解锁钱不够
                Tooltip.Instance.ShowEasyTip(Words.stageLockInfo[stagePageIdx]);
                return;
            }
        }
        else if ((int)_datamanager.coins < _datamanager.coinLimitToStage[stagePageIdx])
        {
            // An unlocked stage below its coin threshold only shows the condition tip.
            Tooltip.Instance.ShowEasyTip(Words.stageCondition[stagePageIdx]);
        }
        else
        {
            // Page 2 leads to the slots scene and the other pages to the main scene, both through
            // the loading scene.
            if (stagePageIdx == 2)
            {
                _datamanager.setGotoSceneName(sceneType.slots.ToString());
            }
            else
            {
                _datamanager.setGotoSceneName(sceneType.main.ToString());
            }
            SceneManager.LoadScene("loading");
            // The page index is also stored as the chosen hero; this line still runs because
            // LoadScene returns normally.
            _datamanager.curChooseHero = (HeroType)stagePageIdx;
        }
    }

    //处于锁定状态 设置图片
    private void SetStage(int stage)
    {
        // The stage is 1-based here, so the Start loop passes 1 to 3; any other value is logged
        // and ignored.
        if (stage < 1 || stage > 3)
        {
            Debug.LogError("SetStage error!!   stage=" + stage);
            return;
        }

        var _stage = stage - 1;

        // For an unlocked stage, the normal art shows only while coins reach its threshold; both
        // unlock markers are hidden either way.
        if (_datamanager.stageLockInfos[_stage] == 1)
        {
            if ((int)_datamanager.coins >= _datamanager.coinLimitToStage[_stage])
            {
                stagesNormal[_stage].SetActive(true);
                stagesLocked[_stage].SetActive(false);
                GrayUIController.Instance.ChangeUISpriteToGray(startBtn.GetComponent<UISprite>(), false, true);
            }
            else
            {
                stagesNormal[_stage].SetActive(false);
                stagesLocked[_stage].SetActive(true);
            }
            canUnlocks[_stage].SetActive(false);
            cannotUnlocks[_stage].SetActive(false);
        }
        else
        {
            // A locked stage always shows the locked art; the coin check below decides which
            // marker shows.
            stagesNormal[_stage].SetActive(false);
            stagesLocked[_stage].SetActive(true);
            if ((int)_datamanager.coins >= _datamanager.coinLimitToStage[_stage])
            {
                canUnlocks[_stage].SetActive(true);
                cannotUnlocks[_stage].SetActive(false);

                GrayUIController.Instance.ChangeUISpriteToGray(startBtn.GetComponent<UISprite>(), true, false);
                // A locked but affordable stage unlocks automatically. OnLockMaskClick acts on
                // stagePageIdx, so it points at the stage being set here for the call.
                int page = stagePageIdx;
                stagePageIdx = _stage;
                OnLockMaskClick();
                stagePageIdx = page;
            }
            else
            {
                // A locked stage that cannot be afforded shows the cannot-unlock marker and is
                // left as it is.
                canUnlocks[_stage].SetActive(false);
                cannotUnlocks[_stage].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Refreshes the coin counter. RewardMulti calls it through UpdateUICoin, and bShake passes
    /// through to DspNumNGUI.
    /// </summary>
    public void updateCoinsNumShow(bool bShake = true)
    {
        CommonMethods.DspNumNGUI((int)_datamanager.coins, userCoins, bShake, NumAlignType.Left, 18);
    }

    public void updataGemsNumShow(bool bShake = true)
    {
        CommonMethods.DspNumNGUI((int)_datamanager.gems, userGems, bShake, NumAlignType.Left, 18);
    }

    /// <summary>
    /// The collection icons are split between two arrays: ids below 18 index the first array, and
    /// ids from 18 on index the second at id - 18.
    /// </summary>
    public UISprite[] collectionSuitList_tomato;
    public UISprite[] collectionSuitList_onion;
    /// <summary>
    /// All icons are hidden first, then only the pieces with a positive count are shown again, so
    /// the display always matches the current suitData.
    /// </summary>
    private void InitCollectionSuits()
    {
        foreach(UISprite uiSprite in collectionSuitList_tomato)
        {
            uiSprite.enabled = false;
        }
        foreach (UISprite uiSprite in collectionSuitList_onion)
        {
            uiSprite.enabled = false;
        }
        if (_datamanager.suitData != "")
        {
            // suitData holds "id:count" pairs separated by '/'. For example "3:1/20:2/5:0" enables
            // tomato[3] and onion[2] and skips id 5. Each pair must contain a colon and integer
            // parts, or the parse throws.
            var suitInfo = _datamanager.suitData.Split('/');
            Debug.Log("_datamanager.suitData =="+_datamanager.suitData);
            for (int j = 0; j < suitInfo.Length; j++)
            {
                var All = suitInfo[j].Split(':');
                var num = int.Parse(All[1]);
                if (num > 0)
                {
                    var id = int.Parse(All[0]);
                    if (id < 18)
                    {
                        collectionSuitList_tomato[id].enabled = true;
                    }
                    else
                    {
                        collectionSuitList_onion[id - 18].enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks up the sign table row for the given day and shows its daily reward type and count as a
    /// one-item reward popup.
    /// </summary>
    private void DailySignReward(int day)
    {
        TableItemtbl_sign item = Tabletbl_sign.Instance().FindItem(day);
        List<RewardInfo> list = new List<RewardInfo>();
        RewardInfo reward = new RewardInfo();
        reward.type = item.m_resulttype;
        reward.count = item.m_count;
        list.Add(reward);
        MultiReward(list);
    }

    private void TotalSignReward(int totalDay)
    {
        TableItemtbl_sign item = Tabletbl_sign.Instance().FindItem(totalDay);

        // The reward popup grants the total-sign reward by its type.
        List<RewardInfo> list = new List<RewardInfo>();
        RewardInfo reward = new RewardInfo();
        reward.type = item.m_totalresulttype;
        reward.count = item.m_totalcount;
        list.Add(reward);
        MultiReward(list);
    }

    /// <summary>
    /// Builds a reward popup under this object with effectCamera turned off. It hooks the coin and
    /// gem refresh callbacks before Process, so granting the items updates the counters here. The
    /// popup is returned so callers can keep using it.
    /// </summary>
    public RewardMulti MultiReward(List<RewardInfo> list)
    {
        effectCamera.SetActive(false);
        GameObject missionMulti = Instantiate(rewardMultiPrefab);
        RewardMulti multi = missionMulti.GetComponent<RewardMulti>();
        missionMulti.transform.parent = transform;
        missionMulti.transform.localPosition = Vector3.zero;
        multi.Reset();
        multi.SetTitleForMission(false);
        multi.UpdateUICoin += updateCoinsNumShow;
        multi.UpdateUIGem += updataGemsNumShow;
        // The popup receives both managers, and the items are added in list order before Process
        // runs.
        multi.SetManagers(_bdm, _datamanager, 0);
        foreach (RewardInfo info in list)
        {
            multi.AddItem(info.type, info.count, false);
        }
        multi.Process();
        multi.SetMaskVisiable(true);
        return multi;
    }

    /// <summary>
    /// On quit, the music, stage lock, sign, gift and user data are saved, but only once Start has
    /// set _datamanager.
    /// </summary>
    void OnApplicationQuit()
    {
        BuriedPoint.CollectPoint_onEnd();
        if (_datamanager != null)
        {
            _datamanager.SaveMusicData();
            _datamanager.SaveStageLockData();
            _datamanager.SaveSignData();
            _datamanager.Save1LibaoData();
            _datamanager.SaveUserInfo();
        }
    }

    /// <summary>
    /// Pausing saves the same five data sets as quit; resuming only reports the resume.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            BuriedPoint.CollectPoint_onPause();
            _datamanager.SaveMusicData();
            _datamanager.SaveStageLockData();
            _datamanager.SaveSignData();
            _datamanager.Save1LibaoData();
            _datamanager.SaveUserInfo();
        }
        else
        {
            BuriedPoint.CollectPoint_onResume();
        }
    }
    /// <summary>
    /// Losing focus also saves the five data sets, guarded against a null _datamanager; gaining
    /// focus only reports the resume.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            BuriedPoint.CollectPoint_onResume();
        }
        else
        {
            BuriedPoint.CollectPoint_onPause();
            if (_datamanager != null)
            {
                _datamanager.SaveMusicData();
                _datamanager.SaveStageLockData();
                _datamanager.SaveSignData();
                _datamanager.Save1LibaoData();
                _datamanager.SaveUserInfo();
            }
        }
    }

    /// <summary>
    /// Forwards the click to the platform only when the platform reports the more-game feature.
    /// </summary>
    public void OnMoveGameClicked()
    {
        if(PlatformInterface.getInstance().isMoreGame())
            PlatformInterface.getInstance().clickMoreGame();
    }

    /// <summary>
    /// Opens the sign popup with its scale tween and hides effectCamera while it is open.
    /// </summary>
    public void OnSignButtonClicked()
    {
        effectCamera.SetActive(false);
		sign.gameObject.SetActive (true);
        TweenScale ts = sign.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.PlayForward();
    }

    public void on1LibaoClosedButtonClicked()
    {
    }

    /// <summary>
    /// Cached scale tween of the first gift popup, set the first time TaoLu1 shows it. The
    /// DisableEvent handlers are reached through this component's GameObject.
    /// </summary>
    TweenScale ts1Libao;
    /// <summary>
    /// In the start-click flow, EnterScene is detached before buying, so closing the popup does not
    /// enter the stage; BuyIapSucceed_1Libao enters instead once the purchase succeeds.
    /// </summary>
    public void on1LibaoBuyButtonClicked()
    {
        if(bFirstClickedStartBtn)
        {
            ts1Libao.GetComponent<DisableEvent>().DisableEvt -= EnterScene;
        }
        IAPManager.Instance.BuyIap(IAPManager.IapType.Gift_RMB1, BuyIapSucceed_1Libao);
    }

    /// <summary>
    /// Also called by checkOlderBuyIapResult for the first gift's order result. The bonus factor of
    /// 1 leaves the grant at 200 coins plus one of each skill.
    /// </summary>
    public void BuyIapSucceed_1Libao()
    {
        float bonus = 1;
        _datamanager.UpdateCoinNum((int) (200 * bonus));
        updateCoinsNumShow();
        _datamanager.updateSkill1Num(1);
        _datamanager.updateSkill2Num(1);
        Debug.Log("buy 1Libao success");
        // Setting Libao1Get makes later TaoLu1 calls show the second gift instead of this one.
        _datamanager.Libao1Get = 1;

        BuriedPoint.Collect1Libao1Point();
        startActivity.Invalid1LibaoButton();
        if (bFirstClickedStartBtn)
        {
            EnterScene();
        }
        else
        {
            // When not entering the stage, the SetStage loop after this refreshes the stage
            // visuals, because the new coins can make a locked stage affordable, and that unlocks
            // it through OnLockMaskClick.
            ShowStartActivity();

            for (int i = 1; i <= 3; i++)
                SetStage(i);
        }
    }

    /// <summary>
    /// Cached scale tween of the second gift popup, set the first time TaoLu1 shows it.
    /// </summary>
    TweenScale tsCWLibao;
    /// <summary>
    /// Same flow as the first gift: EnterScene is detached before buying, and the success handler
    /// enters the stage instead.
    /// </summary>
    public void onCWLibaoBuyButtonClicked()
    {
        if (bFirstClickedStartBtn)
        {
            tsCWLibao.GetComponent<DisableEvent>().DisableEvt -= EnterScene;
        }
        IAPManager.Instance.BuyIap(IAPManager.IapType.Gift_CW, BuyIapSucceed_CWLibao);
    }

    /// <summary>
    /// Grants 500 coins, 168 gems, 5 of skill 1 and 3 of skill 2, then continues exactly as the
    /// first gift's success handler does.
    /// </summary>
    public void BuyIapSucceed_CWLibao()
    {
        float bonus = 1;
        _datamanager.UpdateCoinNum((int)(500 * bonus));
        updateCoinsNumShow();
        _datamanager.UpdateGemsNum((int)(168 * bonus));
        updataGemsNumShow();
        _datamanager.updateSkill1Num(5);
        _datamanager.updateSkill2Num(3);
        Debug.Log("buy CWLibao success");

        if (bFirstClickedStartBtn)
        {
            EnterScene();
        }
        else
        {
            ShowStartActivity();

            for (int i = 1; i <= 3; i++)
                SetStage(i);
        }
    }

    /// <summary>
    /// Shows the daily-charge tip only when the first-charge server switch is on and the first
    /// daily charge has not been used.
    /// </summary>
    private void showdailyMenu()
    {
        if (!NetManager.Instance.SwitchState(NetSevSwitchType.FirtCharge))
        {
            return;
        }
        if (_datamanager.isFirstDailyCharge)
        {
            showDailyTip.SetActive(true);
            showDailyTip.GetComponent<TweenScale>().ResetToBeginning();
            showDailyTip.GetComponent<TweenScale>().PlayForward();
        }
    }

    public void pay6yuan()
    {
    }

    /// <summary>
    /// Adds 100 gems, redraws the gem counter, clears the first-charge flag so the gems are given
    /// only once, and saves all data right away.
    /// </summary>
    private void buy6yuanGem()
    {
        float bonus = 1;
        _datamanager.UpdateGemsNum((int)(100 * bonus));
        CommonMethods.DspNumNGUI((int)_datamanager.gems, userGems, false, NumAlignType.Left, 18);

        //钻石只送一次
        _datamanager.isFirstDailyCharge = false;
        SaveDataManager.Instance._dataManager.SaveAllData();

        btn_doubleLibao.SetActive(false);
    }

    /// <summary>
    /// Setting showCash before showing the popup keeps it to one showing, whether it was scheduled
    /// by SwitchStageNotify or called directly.
    /// </summary>
    public void showCashMenu()
    {
        if (!_datamanager.showCash && showCash != null)
        {
            _datamanager.showCash = true;
            showCash.SetActive(true);
            showCash.GetComponent<TweenScale>().ResetToBeginning();
            showCash.GetComponent<TweenScale>().PlayForward();
        }
    }

    /// <summary>
    /// Sends the player to the slots scene through the loading scene, without the lock and coin
    /// checks that EnterScene makes.
    /// </summary>
    public void gotoCashStage()
    {
        SaveDataManager.Instance._dataManager.setGotoSceneName(sceneType.slots.ToString());
        Application.LoadLevel("loading");
    }

    public void closeCash()
    {
    }

    /// <summary>
    /// Closing the daily menu opens the gift popup, but only while the first-entry flag is still
    /// set.
    /// </summary>
    public void closeDailyMenu()
    {
        if (_datamanager.bFirstEnterStartScene)
        {
            TaoLu1();
        }
    }

    /// <summary>
    /// Adds 8 keys and 4 chests; when the key purchase limit is on, a tooltip shows the remaining
    /// daily key-gift count appended to a fixed message.
    /// </summary>
    public void BuyIapSucceed_KeyLibao()
    {
        _datamanager.updateKey2Num(8);
        _datamanager.updateChestNum(EItemSpVaule.Chest4, 4);

        if (SwitchControl.Instance.bBuyKeyLimit)
        {
            Tooltip.Instance.ShowEasyTip("نجخ في الشحن! \r\nباقية الفرصة لشحن * اليوم" + _datamanager.dailyBuyKeyCnt_keyGift);
        }
    }

    /// <summary>
    /// Adds one key and, under the same limit switch, shows the remaining daily key count.
    /// </summary>
    public void BuyIapSucceed_Key2()
    {
        _datamanager.updateKey2Num(1);

        if (SwitchControl.Instance.bBuyKeyLimit)
        {
            Tooltip.Instance.ShowEasyTip("نجخ في الشحن! \r\nباقية الفرصة لشحن * اليوم" + _datamanager.dailyBuyKeyCnt_key);
        }
    }

    /// <summary>
    /// Grants 100 gems and redraws the gem counter.
    /// </summary>
    public void BuyIapSucceed_6zheLibao()
    {
        float bonus = 1;
        _datamanager.UpdateGemsNum((int)(100 * bonus));
        updataGemsNumShow();
    }

    /// <summary>
    /// Grants 12 of each skill; no counter is redrawn here.
    /// </summary>
    public void BuyIapSucceed_7zheLibao()
    {
        _datamanager.updateSkill1Num(12);
        _datamanager.updateSkill2Num(12);
    }

    /// <summary>
    /// Grants 218 gems and 5 of each skill, then redraws the gem counter.
    /// </summary>
    public void BuyIapSucceed_8zheLibao()
    {
        float bonus = 1;
        _datamanager.UpdateGemsNum((int)(218 * bonus));
        _datamanager.updateSkill1Num(5);
        _datamanager.updateSkill2Num(5);
        updataGemsNumShow();
    }

    /// <summary>
    /// Handles results from IAPManager order checks by type, using the same grant handlers as the
    /// buy callbacks. Types not listed here grant nothing.
    /// </summary>
    public void checkOlderBuyIapResult(IAPManager.IapType iapType)
    {
        switch(iapType)
        {
            case IAPManager.IapType.Gift_RMB1:BuyIapSucceed_1Libao();break;
            case IAPManager.IapType.Gift_CW:BuyIapSucceed_CWLibao();break;
            case IAPManager.IapType.Gift6zhe:BuyIapSucceed_6zheLibao();break;
            case IAPManager.IapType.Gift7zhe:BuyIapSucceed_7zheLibao();break;
            case IAPManager.IapType.Gift8zhe:BuyIapSucceed_8zheLibao();break;
            case IAPManager.IapType.Key2:BuyIapSucceed_Key2();break;
            case IAPManager.IapType.GiftKeys:BuyIapSucceed_KeyLibao();break;
            // The ad-removal purchase only sets the ADCanceled flag.
            case IAPManager.IapType.DelAD_RMB1:_datamanager.ADCanceled = 1;break;
            //下面有名字不同但是功能是一样的
            case IAPManager.IapType.BuyGem_dollar0_99:
            case IAPManager.IapType.BuyGem_dollar1_99:
            case IAPManager.IapType.BuyGem_dollar4_99:
            case IAPManager.IapType.BuyGem_dollar9_99:
            case IAPManager.IapType.BuyGem_dollar19_99:
                // The five gem tiers share one branch, and the tier picks the gem count. With no
                // extra gems and a bonus factor of 1, the grant equals the tier value; for example
                // BuyGem_dollar4_99 adds 300 gems.
                int giveNum = 0;
                int gem = 0;
                if (iapType == IAPManager.IapType.BuyGem_dollar0_99)
                {
                    gem = 60;
                }
                else if(iapType == IAPManager.IapType.BuyGem_dollar1_99)
                {
                    gem = 120;
                }
                else if (iapType == IAPManager.IapType.BuyGem_dollar4_99)
                {
                    gem = 300;
                }
                else if (iapType == IAPManager.IapType.BuyGem_dollar9_99)
                {
                    gem = 666;
                }
                else if (iapType == IAPManager.IapType.BuyGem_dollar19_99)
                {
                    gem = 1388;
                }

                float bonus = 1;
                _datamanager.UpdateGemsNum((int)((gem + giveNum) * bonus));
                updataGemsNumShow();
                break;
            // The single prop packs add 3 of skill 1 or 2 of skill 2; the combined pack adds 10 of
            // each.
            case IAPManager.IapType.Prop_wall_dollar0_99: _datamanager.updateSkill1Num(3);break;
            case IAPManager.IapType.Prop_push_dollar0_99: _datamanager.updateSkill2Num(2);break;
            case IAPManager.IapType.Prop_wallAndPush_dollar4_99:
                _datamanager.updateSkill1Num(10);
                _datamanager.updateSkill2Num(10);
                break;
        }
	}
}
