/*
 * Runs one in-app purchase at a time. BuyIap stores the caller's callback and gets an order id,
 * from the server when online or "0" when offline, then asks the platform layer to pay. The
 * platform reports back through BuyIapResult, which runs the events and the stored callback,
 * reports the order, sends analytics and clears the pending state. Restoring purchases is a
 * separate flow: RestorePurchase keeps a callback that RestorePurchaseResult runs on success.
 */
using Cryption;
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPManager
{
    public enum IapType
    {
        None = 0,
        DelAD_RMB1 = 1,
        BuyGem_dollar0_99 = 2,
        BuyGem_dollar1_99 = 3,
        BuyGem_dollar4_99 = 4,
        BuyGem_dollar9_99 = 5,
        BuyGem_dollar19_99 = 6,
        Prop_wall_dollar0_99 = 7,
        Prop_push_dollar0_99 = 8,
        Prop_wallAndPush_dollar4_99 = 9,
        Gift_RMB1 = 10,
        Gift_CW = 11,
        Gift8zhe = 12,
        Gift7zhe = 13,
        Gift6zhe = 14,
        Key2 = 15,
        GiftKeys = 16,
        Max = 17
    }
    public delegate void OnBuyIapSucess(IapType type);
	public enum PayType
    {
        PAYCODE_UNKNOWN = 0,
        PAYCODE_MM = 1,
        PAYCODE_10086 = 2,
        PAYCODE_10010 = 3,
        PAYCODE_UNICOM_GAME_CENTER = 4,
        PAYCODE_10000 = 5,
        PAYCODE_189 = 6,
        PAYCODE_ZHIFUBAO = 7,
        PAYCODE_WEIXIN = 8,
        PAYCODE_NETWORK = 9
    }
     
    /// <summary>
    /// Created on first access to Instance and kept for the life of the program.
    /// </summary>
    private static IAPManager me;
    public static IAPManager Instance
    {
        get
        {
            if (me == null)
            {
            
                IAPManager iapMgr = new IAPManager();
                me = iapMgr;
            }
            return me;
        }
    }

    public OnBuyIapSucess onBuyIapSucessResult;
    public delegate void onCherkOrderEvent(IapType type);
    public onCherkOrderEvent onCherkOrderResult;

    private IapType currIapType = IapType.None;
    private string currOrderId = string.Empty;
    private Dictionary<IapType, Action> callbackMap = new Dictionary<IapType, Action>();
    private Action restorePurchaseCB;

	public static int clickCount = 1;
	/// <summary>
	/// Set from payType on each accepted successful result and stays -1 until the first one.
	/// </summary>
	public static int _payType = -1;
	public static float _apiRate = 1.2f;

    public void BuyIap(IapType type, Action callback)
    {
        BuriedPoint.CollectIAPPoint((int)type);
        
        if (type == IapType.Gift_RMB1)
            BuriedPoint.Collect1LibaoPoint();
        else if (type == IapType.Gift_CW)
            BuriedPoint.CollectCWLibaoPoint();

        // A purchase is still pending, so this request is dropped, though the analytics above were
        // already recorded for it.
        if (currIapType != IapType.None)
        {
            return;
        }

        // Stored before paying so BuyIapResult can find it later; a second purchase of the same
        // type replaces the earlier callback.
        callbackMap[type] = callback;

        int orderidLen = PlatformInterface.getInstance().orderIdLen ();

        if (NetManager.Instance.NetConnected)
        {
            // The type's int value indexes both BuriedPoint lists. The pending type is set only
            // when the server returns the order id, so until then currIapType stays None and
            // another BuyIap can get past the guard.
            NetManager.Instance.OrderId(type, BuriedPoint.IAPList[(int)type], BuriedPoint.IAPRMBList[(int)type], orderidLen, (orderId) => {
                currOrderId = orderId;
                currIapType = type;
                PlatformInterface.getInstance().pay((int)type, currOrderId, 0);
            });
        }
        else
        {
            // Offline, the pending state is set at once and the order id is "0", which is later
            // passed to OrderResult.
            currIapType = type;
            currOrderId = "0";
            PlatformInterface.getInstance().pay((int)type, currOrderId, 0);
        }
    }

    //查询
    public void CheckOrder()
    {
        PlatformInterface.getInstance().CheckOrder();
    }
    public void BuyIapResult(bool bResult, int iapType, string order, int payType, bool bCheckOrder = false)
    {
        if (bResult)
        {
            // Results from an order check are accepted for any type. A normal success for a type
            // other than the pending one is ignored and leaves the pending state unchanged.
            if (bCheckOrder || iapType == (int)currIapType)
            {
                Tooltip.Instance.ShowEasyTip("نجخ في الشحن! ");
                
		      	_payType = payType; 

                if (onBuyIapSucessResult != null)
                {
                    onBuyIapSucessResult((IapType)iapType);
                }

                // Check results raise onCherkOrderResult instead of the stored callback, and the
                // stored callback stays in callbackMap.
                if (bCheckOrder)
                {
                    if (onCherkOrderResult != null)
                    {
                        onCherkOrderResult((IapType)iapType);
                    }
                }
                else if (callbackMap.ContainsKey((IapType)iapType))
                {
                    Action cb = callbackMap[(IapType)iapType];
                    if (cb != null)
                        cb();
                }

                // Sends the pending order id, which for a check result may be empty or belong to a
                // different pending purchase.
                NetManager.Instance.OrderResult(currOrderId);
                BuriedPoint.CollectUniquePayingUser();

                BuriedPoint.CollectIAP1Point(iapType);

                if (iapType == (int)IapType.Gift_RMB1)
                    BuriedPoint.Collect1Libao1Point();
                else if (iapType == (int)IapType.Gift_CW)
                    BuriedPoint.CollectCWLibao1Point();

                else if (iapType == (int)IapType.Gift6zhe)
                    BuriedPoint.CollectPoint_6libao();
                else if (iapType == (int)IapType.Gift7zhe)
                    BuriedPoint.CollectPoint_7libao();
                else if (iapType == (int)IapType.Gift8zhe)
                    BuriedPoint.CollectPoint_8libao();
                else if (iapType == (int)IapType.Key2)
                    BuriedPoint.CollectPoint_1keylibao();
                else if (iapType == (int)IapType.GiftKeys)
                    BuriedPoint.CollectPoint_keylibao();


                // Clearing both fields lets the next BuyIap pass the guard.
                currOrderId = string.Empty;
                currIapType = IapType.None;
            }
        }
        else
        {
            // Any failure clears the pending purchase, whatever iapType it names; on this path the
            // order argument is logged as the reason.
            Tooltip.Instance.ShowEasyTip("فشلت، حاول مرة أخري");
            Debug.LogWarning("BuyIap  failed!   reason=" + order);
            currOrderId = string.Empty;
            currIapType = IapType.None;
        }
    }

    public void RestorePurchase(Action callback)
    {
        // Replaces any earlier restore callback, which is never cleared after it runs.
        restorePurchaseCB = callback;
        PlatformInterface.getInstance().restorePurchase();
    }

    public void RestorePurchaseResult(bool bResult, string state)
    {
        // Counts as success only when the platform also reports state "1".
        if (bResult && state == "1")
        {
            if (restorePurchaseCB != null)
                restorePurchaseCB();
            Tooltip.Instance.ShowEasyTip("استعادة بنجاح!");
        }
        else
        {
            Tooltip.Instance.ShowEasyTip("استعادة بفشل!");
            Debug.LogWarning("RestorePurchaseResult  failed!   reason=");
        }
    }


    
}
