// Stand-in for the phone platform's bridge (billing, store review, more games, Facebook). There
// is no platform here: a purchase answers unpaid, the order check finds no open paid order, a
// restore restores nothing, and the store and social pages are only written to the log. Answers
// reach the game as a phone's would, through unityPlatformMessageHandle.
using System.Collections.Generic;
using UnityEngine;

public class PlatformInterface
{
	static PlatformInterface inst;

	/// <summary>
	/// Only a test's own call sets these: purchases then answer paid, and CheckOrder finds these
	/// paid orders (iap types) still open.
	/// </summary>
	public bool answerPaidForTest;
	public List<int> openPaidOrdersForTest = new List<int>();

	public static PlatformInterface getInstance()
	{
		return inst ?? (inst = new PlatformInterface());
	}

	public int orderIdLen()
	{
		return 32;
	}

	public void pay(int iapType, string orderId, int x)
	{
		Debug.Log("platform: pay " + (IAPManager.IapType)iapType + " order " + orderId + (answerPaidForTest ? " paid" : " unpaid"));
		Answer("BuyIapResult", (answerPaidForTest ? "1|" : "0|") + iapType + "|" + orderId + "|" + (int)IAPManager.PayType.PAYCODE_UNKNOWN + "|0");
	}

	public void CheckOrder()
	{
		foreach (int iapType in openPaidOrdersForTest.ToArray())
			Answer("BuyIapResult", "1|" + iapType + "|0|" + (int)IAPManager.PayType.PAYCODE_UNKNOWN + "|1");
		openPaidOrdersForTest.Clear();
	}

	public void restorePurchase()
	{
		Answer("RestorePurchaseResult", "0|0");
	}

	/// <summary>
	/// A phone answers in a later frame, through UnitySendMessage to the receiver.
	/// </summary>
	static void Answer(string method, string msg)
	{
		unityPlatformMessageHandle.InitSelf();
		Player.UnitySendMessage("unityPlatformMessageHandle", method, msg);
	}

	public void ILike() { Debug.Log("platform: would open the store page to like the game"); }
	public void fbIniteFriends() { Debug.Log("platform: would open Facebook to invite friends"); }
	public bool isMoreGame() { return true; }
	public void clickMoreGame() { Debug.Log("platform: would open the more-games page"); }
	public void kaipinglun() { Debug.Log("platform: would open the store review page"); }
}
