/*
 * Runs two kinds of tutorial overlays, views and guides. At Start it clones every tutorial prefab
 * whose PlayerPrefs flag ("TeachView_" or "TeachGuide_" plus the type) is not 1, parks the clone
 * inactive under this object, and keys it by type, so being in a map means pending. Showing
 * removes the entry and either queues the window or processes it at once. Begin handlers claim
 * currentTeach and pause the game; End handlers release it, save the finished flag, destroy the
 * clone, resume and run the type's follow-up. The static Instance set in Awake is also what the
 * reflection lookups in TeachView and TeachGuide read from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeachManager : MonoBehaviour
{
    public GameObject collectionSuitMixBtn;
    public GameObject collectionBtn;

    public TeachView[] viewTeachList;
    public TeachGuide[] guideTeachList;

    Dictionary<TeachType_View, TeachView> viewTeachMap;
    Dictionary<TeachType_Guide, TeachGuide> guideTeachMap;

    GameObject currentTeach;
    public GameObject CurrTeach { get { return currentTeach; } }

    /// <summary>
    /// Position of the target monster, converted to a screen offset for the KillMon_coin and
    /// FirstBoss views.
    /// </summary>
    public static Vector3 stTargetMonPos = Vector3.zero;

    public GameObject btn_collect;
    public GameObject btn_mix;
    public GameObject btn_skill;
    public GameObject combocoin;

    public GameObject btn_box;

    static TeachManager inst;
    /// <summary>
    /// Points at whichever TeachManager ran Awake last.
    /// </summary>
    public static TeachManager Instance { get { return inst; } }

    void Awake()
    {
        inst = this;
        viewTeachMap = new Dictionary<TeachType_View, TeachView>();
        guideTeachMap = new Dictionary<TeachType_Guide, TeachGuide>();
    }

    void Start()
    {
        LoadUnFinishedTeaches();
    }

    void LoadUnFinishedTeaches()
    {
        foreach (TeachView item in viewTeachList)
        {
            if (IsViewTeachFinished(item) == false)
            {
                TeachView tv = Instantiate(item) as TeachView;
                tv.transform.parent = transform;
                tv.transform.localPosition = Vector3.zero;
                tv.transform.localScale = Vector3.one;
                tv.gameObject.SetActive(false);
                // Add throws if viewTeachList holds two prefabs of the same type; the same holds
                // for guides below.
                viewTeachMap.Add(item.type, tv);

                tv.BeginEvent += BeginViewTeach;
                tv.EndEvent += EndViewTeach;
            }
        }
        foreach (TeachGuide item in guideTeachList)
        {
            if (IsGuideTeachFinished(item) == false)
            {
                TeachGuide tg = Instantiate(item) as TeachGuide;
                tg.transform.parent = transform;
                tg.transform.localPosition = Vector3.zero;
                tg.transform.localScale = Vector3.one;
                tg.gameObject.SetActive(false);

                guideTeachMap.Add(item.type, tg);

                tg.BeginEvent += BeginGuideTeach;
                tg.EndEvent += EndGuideTeach;
            }
        }
    }

    /// <summary>
    /// Removing the entry before the window runs means a second call for the same type logs a
    /// warning and returns false.
    /// </summary>
    public bool ShowTeachView(TeachType_View type)
    {
        if (viewTeachMap.ContainsKey(type))
        {
            UIManagerForMainScene.Instance.AddWindowToShowList(viewTeachMap[type], false);
            viewTeachMap.Remove(type);
            return true;
        }
        else
        {
            Debug.LogWarning("ShowTeachView failed!  type=" + type);
            return false;
        }
    }

    public void ShowTeachViewDelay(TeachType_View type, float delay)
    {
        if (viewTeachMap.ContainsKey(type))
        {
            StartCoroutine(_ShowTeachViewDelay(type, delay));
            // Touch input is turned off as soon as the delay starts, before the view appears.
            EasyTouch.SetEnabled(false);
        }
    }

    IEnumerator _ShowTeachViewDelay(TeachType_View type, float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowTeachView(type);
    }

    void BeginViewTeach(TeachView tv)
    {
        // Only one tutorial may hold currentTeach; a second one that begins meanwhile does not
        // pause the game or take over.
        if (currentTeach != null)
            return;

        currentTeach = tv.gameObject;
        gameManager.Instance.Pause();
        CommonMethods.SetUIPanelFrozen(UIManagerForMainScene.Instance.gameScreen, false);

        // The Data view must stay at least 2 seconds instead of the default 1 before a click can
        // close it.
        if (tv.type == TeachType_View.Data)
            tv.ShowTime = 2f;
        else if (tv.type == TeachType_View.KillMon_coin || tv.type == TeachType_View.FirstBoss)
        {
            var offset = GetHintManager.Instance.ConvertOffset(stTargetMonPos);
            tv.SetTargetOffset(offset);
        }
    }

    public void EndViewTeach(TeachView tv)
    {
        currentTeach = null;
        SetViewTeachFinished(tv);
        Destroy(tv.gameObject);
        gameManager.Instance.Resume();

        if (tv.type == TeachType_View.Data)
        {
            UIManagerForMainScene.Instance.dailyMissionMgr.ShowDailyMission();
            UIManagerForMainScene.Instance.gameScreen.gameObject.SetActive(true);
        }
        else if (tv.type == TeachType_View.KillMon_LaBa)
        {
            int result = gameManager.Instance.openLABA();
            // -2 means the slot panel was not opened, so the day's count stays as it is.
            if (result != -2)
                gameManager.Instance._dataManager.UpdateTodayLaBaNum();
        }
        else if (tv.type == TeachType_View.SwitchScene)
        {
            gameManager.Instance.SwitchScene();
        }
    }

    /// <summary>
    /// True when the type is not pending, which covers both types finished earlier and types
    /// already shown this session; the overload below reads the saved flag.
    /// </summary>
    public bool IsViewTeachFinished(TeachType_View type)
    {
        if (viewTeachMap.ContainsKey(type) == true)
        {
            return false;
        }
        return true;
    }

    bool IsViewTeachFinished(TeachView tv)
    {
        return PlayerPrefs.GetInt("TeachView_" + tv.type, 0) == 1;
    }

    void SetViewTeachFinished(TeachView tv)
    {
        PlayerPrefs.SetInt("TeachView_" + tv.type, 1);
    }

    public void ShowTeachGuide(TeachType_Guide type, bool orderly = true)
    {
        if (guideTeachMap.ContainsKey(type))
        {
            // orderly queues the guide as a window; otherwise Process runs at once.
            if (orderly)
                UIManagerForMainScene.Instance.AddWindowToShowList(guideTeachMap[type], false);
            else 
                guideTeachMap[type].Process();
            guideTeachMap.Remove(type);
        }
        else
        {
            Debug.LogWarning("ShowTeachView failed!  type=" + type);
        }
    }

    IEnumerator _ShowTeachGuideDelay(TeachType_Guide type, float delay, bool orderly = true)
    {
        yield return new WaitForSeconds(delay);
        ShowTeachGuide(type, orderly);
    }

    void BeginGuideTeach(TeachGuide tg)
    {
        if (currentTeach != null)
            return;

        currentTeach = tg.gameObject;
        gameManager.Instance.Pause();
        CommonMethods.SetUIPanelFrozen(UIManagerForMainScene.Instance.gameScreen, false);

        if (tg.type == TeachType_Guide.Suit_use)
        {
            collectionBtn.SetActive(false);
        }

        if (tg.type == TeachType_Guide.Suit_use 
            || tg.type == TeachType_Guide.Suit_getSkill
            || tg.type == TeachType_Guide.Suit_skillPower
            )
        {
            UIManagerForMainScene.Instance.ShowMenuBars();
        }

    }

    void EndGuideTeach(TeachGuide tg)
    {
        currentTeach = null;
        SetGuideTeachFinished(tg);
        // Only orderly guides unfreeze the game screen panel here.
        if (tg.bOrderly)
            CommonMethods.SetUIPanelFrozen(UIManagerForMainScene.Instance.gameScreen, false);
        gameManager.Instance.Resume();
        Destroy(tg.gameObject);

        // After Suit_use, Suit_mix is shown directly 0.5 s later and the mix button is hidden at
        // the same delay; collectionBtn, hidden when Suit_use began, comes back.
        if (tg.type == TeachType_Guide.Suit_use)
        {
            StartCoroutine(_ShowTeachGuideDelay(TeachType_Guide.Suit_mix, 0.5f, false));
            Invoke("HideMixButton", 0.5f);
            collectionBtn.SetActive(true);
        }
        else if (tg.type == TeachType_Guide.Suit_mix)
        {
            collectionSuitMixBtn.SetActive(true);
        }
        else if (tg.type == TeachType_Guide.Suit_getSkill)
        {
            // Suit_getSkill grants the current hero skill 1 and fills its skill value to the
            // maximum.
            gameManager.Instance._dataManager.setOwnSkill(gameManager.Instance._hero,1);
            gameManager.Instance._dataManager.heroSkill[gameManager.Instance._hero] = gameManager.Instance._dataManager.HeroSkillValueMax[gameManager.Instance._hero];
            UIManagerForMainScene.Instance.UpdateHeroSkillState(0f, gameManager.Instance._hero);
            UIManagerForMainScene.Instance.UpdateHeroSkillButton(true, gameManager.Instance._hero, true);
        }
    }

    private void HideMixButton()
    {
        collectionSuitMixBtn.SetActive(false);
    }

    //检查导航流程里的下一个导航步骤是否需要显示，否则后面跳过
    public void CheckShowGuideTeach(TeachType_Guide type)
    {
        // The prerequisite is the enum value just before type; a step with value 5 needs step 4 to
        // be out of the pending map.
        ShowGuideTeach(type, type - 1);
    }

    void ShowGuideTeach(TeachType_Guide type, TeachType_Guide last)
    {
        if (IsGuideTeachFinished(last) == true
            && IsGuideTeachFinished(type) == false)
        {
            ShowTeachGuide(type);
        }
    }

    public bool IsGuideTeachFinished(TeachType_Guide type)
    {
        if (guideTeachMap.ContainsKey(type) == true)
        {
            return false;
        }
        return true;
    }

    bool IsGuideTeachFinished(TeachGuide tg)
    {
        return PlayerPrefs.GetInt("TeachGuide_" + tg.type, 0) == 1;
    }

    void SetGuideTeachFinished(TeachGuide tg)
    {
        PlayerPrefs.SetInt("TeachGuide_" + tg.type, 1);
    }

    /// <summary>
    /// Any OrderlyWindow gets the mask click; TeachView ignores it until its minimum show time has
    /// passed.
    /// </summary>
    public void OnTeachMaskClicked()
    {
        if (currentTeach != null && currentTeach.GetComponent<OrderlyWindow>() != null)
        {
            currentTeach.GetComponent<OrderlyWindow>().OnClicked();
        }
    }

    public void OnGuideTeachBtnClicked()
    {
        if (currentTeach != null && currentTeach.GetComponent<TeachGuide>() != null)
        {
            currentTeach.GetComponent<TeachGuide>().OnClicked();
        }
    }

}
