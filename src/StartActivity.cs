/*
 * Runs the start-scene activity list. It wires each StartActivityItem's click to OnItemClicked,
 * indexes the items by type in itemMap, and sets each badge and effect from saved data (Libao1Get
 * for the Libao_1RMB item, dailySigned for DailySign). The CashReward and GiftExchange entries
 * start hidden and are shown once the network switch states are known, either at once or on
 * NetManager.EndGetSwitchEvent. When the panel is disabled, the trigger button's badge is shown if
 * any item still has one, and DisableEvent is raised.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartActivity : MonoBehaviour
{
    public delegate void DisableHandler();
    public event DisableHandler DisableEvent;

    public GameObject trggeButtonNewMsg;

    /// <summary>
    /// Filled in Start; a later item of the same type replaces an earlier one. The two visibility
    /// setters index it directly, so items must include CashReward and GiftExchange entries.
    /// </summary>
    Dictionary<StartActivityType, StartActivityItem> itemMap = new Dictionary<StartActivityType, StartActivityItem>();

    public StartActivityItem[] items;

    DataManager _dataManager;

    /// <summary>
    /// Set only when a Libao_1RMB item exists, which is why Invalid1LibaoButton checks it for null.
    /// </summary>
    UISprite Libao1Button;

    public UIGrid grid;

    void Start()
    {
        _dataManager = SaveDataManager.Instance._dataManager;

        foreach (var value in items)
        {
            value.ButtonClickedEnvet += OnItemClicked;
            if (value.itemType == StartActivityType.Libao_1RMB)
            {
                Libao1Button = value.GetComponent<UISprite>();
                if (_dataManager.Libao1Get == 1)
                {
                    GrayUIController.Instance.ChangeUISpriteToGray(Libao1Button, true);
                    value.newMsg.SetActive(false);
                    value.SetEffectVisiable(false);
                }
            }
            else if (value.itemType == StartActivityType.DailySign)
            {
                if (_dataManager.dailySigned == 1)
                {
                    value.newMsg.SetActive(false);
                    value.SetEffectVisiable(false);
                }
            }
            itemMap[value.itemType] = value;
        }

        // A daily sign made through the Sign panel clears the DailySign badge via DailySigned.
        UIManagerForStartScene.Instance.sign.DailySignRewardEvent += DailySigned;

        SetCashRewardVisiable(false);
        SetGiftExchangeVisiable(false);

        // If the switches are already fetched they are applied now; otherwise this waits for the
        // fetch-complete event.
        if (NetManager.Instance.HasGetSwitch)
            SwitchStageNotify();
        else
            NetManager.Instance.EndGetSwitchEvent += SwitchStageNotify;
    }

    private void SwitchStageNotify()
    {
        // CashReward needs both the CashActivity and SlotStage switches on.
        if(NetManager.Instance.SwitchState(NetSevSwitchType.CashActivity) && NetManager.Instance.SwitchState(NetSevSwitchType.SlotStage))
        {
            SetCashRewardVisiable(true);
        }
        if(NetManager.Instance.SwitchState(NetSevSwitchType.GiftExchane))
        {
            SetGiftExchangeVisiable(true);
        }
        // Reposition lets the grid close the gaps left by hidden entries.
        grid.Reposition();
    }
	public void SetCashRewardVisiable(bool bVisiable) {
		itemMap[StartActivityType.CashReward].gameObject.SetActive(bVisiable);
	}
	public void SetGiftExchangeVisiable(bool bVisiable){
		itemMap[StartActivityType.GiftExchange].gameObject.SetActive(bVisiable);
	}

	void OnDisable()
    {
        bool bMsg = false;
        // The first active badge is enough to light the trigger button.
        foreach (var value in items)
        {
            if (value.newMsg.activeSelf == true)
            {
                bMsg = true;
                break;
            }
        }
        trggeButtonNewMsg.SetActive(bMsg);
        if (DisableEvent != null)
        {
            DisableEvent();
        }
    }

    void DailySigned(int day)
    {
        if (itemMap.ContainsKey(StartActivityType.DailySign) == true)
        {
            itemMap[StartActivityType.DailySign].newMsg.SetActive(false);
        }
    }

    void OnItemClicked(StartActivityItem sender)
    {
        switch (sender.itemType)
        {
            case StartActivityType.Libao_1RMB:
                on1LibaoBuyButtonClicked();
                break;
            case StartActivityType.Libai_CW:
                onCWLibaoBuyButtonClicked();
                break;
            case StartActivityType.DailySign:
                UIManagerForStartScene.Instance.OnSignButtonClicked();
                break;
            case StartActivityType.CashReward:
				// The target scene name is stored first, then the loading scene is opened.
				_dataManager.setGotoSceneName(sceneType.slots.ToString());
				Application.LoadLevel("loading");
				break;
			// GiftExchange has no click action here.
			case StartActivityType.GiftExchange:
				break;
            default:
                break;
        }
    }

    public void on1LibaoBuyButtonClicked()
    {
        // BuyIapSucceed_1Libao is passed to IAPManager as the callback for this purchase.
        IAPManager.Instance.BuyIap(IAPManager.IapType.Gift_RMB1, BuyIapSucceed_1Libao);
    }

    public void BuyIapSucceed_1Libao()
    {
        UIManagerForStartScene.Instance.BuyIapSucceed_1Libao();
        Invalid1LibaoButton();
    }

    public void Invalid1LibaoButton()
    {
        if (Libao1Button != null)
        {
            GrayUIController.Instance.ChangeUISpriteToGray(Libao1Button, true);
            itemMap[StartActivityType.Libao_1RMB].newMsg.SetActive(false);
        }
    }

    public void onCWLibaoBuyButtonClicked()
    {
        IAPManager.Instance.BuyIap(IAPManager.IapType.Gift_CW, BuyIapSucceed_CWLibao);
    }

    public void BuyIapSucceed_CWLibao()
    {
        UIManagerForStartScene.Instance.BuyIapSucceed_CWLibao();
    }
}
