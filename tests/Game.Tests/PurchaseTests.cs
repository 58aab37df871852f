/*
 * Tests in-app purchases from button click to grant. A buy call goes through IAPManager and
 * PlatformInterface, Run lets the result arrive, and Buys compares coins, gems and the two skill
 * counts before and after. PlatformInterface.answerPaidForTest decides whether a payment succeeds,
 * and openPaidOrdersForTest lists orders found paid at startup. The server's orders map records
 * each order id with whether it was confirmed. Connect waits up to 60 frames for switches, then
 * one more frame.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests : TestGame
{
	static UIManagerForStartScene StartUI { get { return UIManagerForStartScene.Instance; } }

	static void Connect()
	{
		for (int i = 0; i < 60 && !NetManager.Instance.HasGetSwitch; i++) Player.Step();
		// One frame after switches arrive, so the scene has handled them before the test goes on.
		Player.Step();
	}

	/// <summary>
	/// A single tuple, so one assertion catches a change in any of the four values.
	/// </summary>
	static (long, long, int, int) Owned { get { return (Data.coins, Data.gems, Data.skill1Num, Data.skill2Num); } }

	static void Buys(Action buy, int coins, int gems, int skill1, int skill2)
	{
		(long c, long g, int s1, int s2) = Owned;
		buy();
		Run(0.1f);
		// Expected is the earlier snapshot plus the given amounts; with all zeros this asserts
		// that nothing changed.
		Assert.Equal((c + coins, g + gems, s1 + skill1, s2 + skill2), Owned);
	}

	[Fact]
	public void UnpaidPurchaseTipsGrantsNothingAndFreesTheNextOne()
	{
		Serve();
		Load("start");
		Player.Step();
		var had = Owned;
		Connect();
		// Connecting alone grants nothing, because no paid order is open.
		Assert.Equal(had, Owned);
		Buys(StartUI.on1LibaoBuyButtonClicked, 0, 0, 0, 0);
		Assert.Equal("فشلت، حاول مرة أخري", EasyTip);
		Assert.Equal(0, Data.Libao1Get);
		// The only order the server has seen stays unconfirmed after the unpaid purchase.
		Assert.False(server.orders.Single().Value);

		bool restored = false;
		// The restore fails as well and never calls its callback.
		IAPManager.Instance.RestorePurchase(() => restored = true);
		Run(0.1f);
		Assert.Equal("استعادة بفشل!", EasyTip);
		Assert.False(restored);

		// Nulled after stopping so Dispose does not stop it twice; the slots scene then runs with
		// no server.
		server.Stop();
		server = null;
		Restart("slots");
		Connect();
		Buys(UIManager.Instance.on6zheLibaoBuyButtonClicked, 0, 0, 0, 0);
		Assert.Equal("فشلت، حاول مرة أخري", EasyTip);
		// After a failed unpaid try, the next purchase goes through once it is paid and credits
		// 100 gems.
		PlatformInterface.getInstance().answerPaidForTest = true;
		Buys(UIManager.Instance.on6zheLibaoBuyButtonClicked, 0, 100, 0, 0);
	}

	[Fact]
	public void PaidPurchaseGrantsEachPackAndConfirmsItsOrder()
	{
		Serve();
		Load("start");
		Connect();
		PlatformInterface.getInstance().answerPaidForTest = true;
		StartUI.ShowStartActivity();
		Player.Step();
		StartActivityItem item = Get<StartActivityItem>("UIManagerForStartScene/startActivity/grid/itemLibao_1RMB");
		// The 1-RMB pack credits 200 coins and one of each skill, sets Libao1Get, greys its item
		// and hides its badge.
		Buys(item.OnClicked, 200, 0, 1, 1);
		Assert.Equal(1, Data.Libao1Get);
		Assert.Equal(Color.gray, item.GetComponent<UISprite>().color);
		Assert.False(item.newMsg.activeSelf);
		Buys(StartUI.onCWLibaoBuyButtonClicked, 500, 168, 5, 3);

		Restart("slots");
		Connect();
		UIManager ui = UIManager.Instance;
		Buys(ui.on1LibaoBuyButtonClicked, 200, 0, 1, 1);
		Assert.False(ui.btn_libao1.activeSelf);
		Buys(ui.onCWLibaoBuyButtonClicked, 500, 168, 5, 3);
		Buys(ui.on6zheLibaoBuyButtonClicked, 0, 100, 0, 0);
		Buys(ui.on7zheLibaoBuyButtonClicked, 0, 0, 12, 12);
		Buys(ui.on8zheLibaoBuyButtonClicked, 0, 218, 5, 5);
		// Seven orders: two bought in the start scene and five in slots, all confirmed.
		Assert.Equal(7, server.orders.Count);
		Assert.All(server.orders, o => Assert.True(o.Value));
	}

	[Fact]
	public void GemPageTierGrantsItsGemsOnlyWhenPaid()
	{
		// No Serve here; the gem tier credits its gems without a server, once paid.
		Load("slots");
		Player.Step();
		UIManager.Instance.OnAddGemButtonClicked();
		Buys(() => UIManager.Instance.shop.OnBuyGemsClicked(IAPManager.IapType.BuyGem_dollar4_99), 0, 0, 0, 0);
		Assert.Equal("فشلت، حاول مرة أخري", EasyTip);
		PlatformInterface.getInstance().answerPaidForTest = true;
		Buys(() => UIManager.Instance.shop.OnBuyGemsClicked(IAPManager.IapType.BuyGem_dollar4_99), 0, 300, 0, 0);
		Assert.Equal(Data.gems.ToString(), Shows("UIManager/gems"));
	}

	[Fact]
	public void SecondPurchaseWhileOneWaitsIsIgnored()
	{
		Serve();
		Load("slots");
		Connect();
		PlatformInterface.getInstance().answerPaidForTest = true;
		// The first purchase gets one frame but not its result; the 7zhe click during the wait is
		// ignored, so the 100 gems credited are the 6zhe pack's and the server holds one order.
		UIManager.Instance.on6zheLibaoBuyButtonClicked();
		Player.Step();
		Buys(UIManager.Instance.on7zheLibaoBuyButtonClicked, 0, 100, 0, 0);
		Assert.Single(server.orders);
	}

	[Fact]
	public void OrderCheckGrantsThePaidOrdersItFinds()
	{
		// Order types reported paid at startup; Connect credits all of them, with the expected
		// totals in the assertion below.
		PlatformInterface.getInstance().openPaidOrdersForTest.AddRange(new[] { 2, 3, 4, 5, 6, 10 });
		Load("start");
		Player.Step();
		var had = Owned;
		Connect();
		Assert.Equal((had.Item1 + 200, had.Item2 + 60 + 120 + 300 + 666 + 1388, had.Item3 + 1, had.Item4 + 1), Owned);
		Assert.Equal(1, Data.Libao1Get);
	}
}
