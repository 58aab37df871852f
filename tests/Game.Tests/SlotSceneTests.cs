/*
 * Tests the slot scene through UIManager: wallet and bet labels, paying a spin and crediting its
 * win and experience, auto spins, the shop, queued windows, the level walk and the jackpot pool.
 * Tests set Data before the first Step or Connect because that frame runs Start and draws the
 * labels. Outcomes come from the cheat book rows, matched by play count. One test appends rows and
 * removes them in a finally block, so the shared table is unchanged for the other tests. Hero
 * indexes the per-hero arrays in Data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SlotSceneTests : TestGame
{
	/// <summary>
	/// Index into Data.level, Data.exp and Data.poolCoins for this scene's hero.
	/// </summary>
	const int Hero = (int)HeroId.ZHANGYU;

	static UIManager UI { get { return UIManager.Instance; } }

	/// <summary>
	/// Waits up to 60 frames for switches, then one more frame so the scene has applied them.
	/// </summary>
	static void Connect()
	{
		for (int i = 0; i < 60 && !NetManager.Instance.HasGetSwitch; i++) Player.Step();
		Player.Step();
	}

	/// <summary>
	/// Builds an inactive window under UIManager with SetAndClearCurrWindow, so the show list can
	/// activate it.
	/// </summary>
	static OrderlyWindow Window()
	{
		GameObject go = new GameObject("window");
		go.transform.parent = UI.transform;
		go.SetActive(false);
		go.AddComponent<SetAndClearCurrWindow>();
		return go.AddComponent<OrderlyWindow>();
	}

	[Fact]
	public void OpeningShowsWalletLevelBetsFreeSpinsAndSwitchedPacks()
	{
		Serve(NetSevSwitchType.TimeLimit_6Zhe, NetSevSwitchType.TimeLimit_8Zhe);
		Load("slots");
		Data.coins = 1234;
		Data.gems = 56;
		Data.level[Hero] = 3;
		Data.exp[Hero] = 300;
		Data.poolCoins[Hero] = 777;
		Data.jackpotPoint_3rd = 12;
		Data.freeLaba = 2;
		Connect();
		// At level 3 the bets read 14, 28 and 70. Other tests show 12 at level 2 and 18 at level
		// 5, so the first bet grows by 2 per level.
		Assert.Equal(new[] { "1234", "56", "3", "777", "12", "2", "14", "28", "70" },
			new[] { "coins", "gems", "level", "poolCoins", "jackpotcurr", "numFreeCount", "slotBet/betNums1", "slotBet/betNums2", "slotBet/betNums3" }
				.Select(p => Shows("UIManager/" + p)));
		Assert.True(UI.spinFree.activeSelf);
		// Only the switched-on packs, 6zhe and 8zhe, are shown.
		Assert.Equal(new[] { true, false, true }, new[] { UI.libao_6zhe, UI.libao_7zhe, UI.libao_8zhe }.Select(b => b.activeSelf));
	}

	[Fact]
	public void SpinPaysTheBetThenAddsTheWinAndTheExperience()
	{
		Load("slots");
		Data.coins = 1000;
		Data.exp[Hero] = 95;
		Run(2.5f);
		UI.onSpinButtonClicked();
		// The 10-coin bet is taken as soon as the spin starts: 1000 becomes 990.
		Assert.Equal("990", Shows("UIManager/coins"));
		Assert.Equal(SlotState.Moving, SlotManager.currentState);
		Assert.False(UI.spinStart.activeSelf);
		Assert.True(UI.stopBtn.activeSelf);

		Run(2.3f);
		Assert.Equal(SlotState.Free, SlotManager.currentState);
		Assert.True(UI.spinStart.activeSelf);
		Assert.False(UI.stopBtn.activeSelf);
		// 95 + the bet of 10 crosses level 2, whose reward is 100
		Assert.Equal(1090, Data.coins);
		Assert.Equal(2, Data.level[Hero]);
		Assert.Equal("2", Shows("UIManager/level"));
		Assert.Equal("12", Shows("UIManager/slotBet/betNums1"));
		Assert.Equal("level up 2, reward 100", SlotEffectManager.Instance.lastEffect);
		Assert.InRange(UI.lvlProgress.value, 0.02f, 0.04f);

		Run(3.5f);
		// The win arrives later: 1090 plus 15 gives 1105.
		Assert.Equal(1105, Data.coins);
		Assert.Equal("1105", Shows("UIManager/coins"));
	}

	[Fact]
	public void SpinIsRefusedWhileMovingOrWithoutCoinsAndTheTipLeadsToTheShop()
	{
		Load("slots");
		Data.coins = 5;
		Data.freeLaba = 1;
		Player.Step();
		// The second click comes while the reels move and is ignored. The free spin is used before
		// coins, so coins stay 5, freeLaba drops to 0 and one play is counted.
		UI.onSpinButtonClicked();
		UI.onSpinButtonClicked();
		Assert.Equal((5L, 0, 1), (Data.coins, Data.freeLaba, Data.slotPlayCount));
		Run(2.1f);
		// No free spins and 5 coins, below the 10 bet: the spin is refused and the state stays
		// Free.
		UI.onSpinButtonClicked();
		Assert.Equal((5L, 1), (Data.coins, Data.slotPlayCount));
		Assert.Equal(SlotState.Free, SlotManager.currentState);
		Assert.Equal(Words.NotEnoughCoin, Get<UILabel>("Tooltip/content").text);
		Assert.True(Find("Tooltip/button_get").activeSelf);
		// The tooltip's get button opens the shop on its coin page.
		Tooltip.Instance.OnGetBtnClicked();
		Assert.True(UI.shop.gameObject.activeSelf);
		Assert.True(UI.shop.coinPage.activeSelf);
	}

	[Fact]
	public void HoldingSpinOpensTheAutoListAndTenRunsTenSpinsHeldByAWindow()
	{
		Load("slots");
		Data.coins = 1000;
		Player.Step();
		UIEventListener spin = UIEventListener.Get(UI.spinStart);
		// A 0.5 s press does not open the auto list; a press held past 1.1 s does.
		spin.onPress(UI.spinStart, true);
		Run(0.5f);
		spin.onPress(UI.spinStart, false);
		Run(1f);
		Assert.False(UI.autoList.activeSelf);
		spin.onPress(UI.spinStart, true);
		Run(1.1f);
		Assert.True(UI.autoList.activeSelf);

		GameObject auto10 = Find("UIManager/autoList/auto10");
		UIEventListener.Get(auto10).onClick(auto10);
		// The counter already shows 9 because the first of the ten spins starts on the click.
		Assert.Equal("9", Shows("UIManager/autoPlayTimes"));
		Assert.True(UI.stopBtn_auto.activeSelf);
		Run(5f);
		// While the shop is open auto spins are held: the count of 3 reached by then stays through
		// 6 more seconds, and closing the shop lets the rest run to 10.
		UI.OnAddCoinButtonClicked();
		Run(2f);
		int held = Data.slotPlayCount;
		Run(6f);
		Assert.Equal(3, held);
		Assert.Equal(held, Data.slotPlayCount);
		UI.shop.gameObject.SetActive(false);
		Run(20f);
		Assert.Equal(10, Data.slotPlayCount);
		Assert.Equal("0", Shows("UIManager/autoPlayTimes"));
		Assert.True(UI.spinStart.activeSelf);
		Assert.False(UI.stopBtn_auto.activeSelf);
	}

	[Fact]
	public void ShopOpensOnTheRightPageAndCashPrizeOnlyWhenIdleAndSwitchedOn()
	{
		Load("slots");
		Connect();
		UI.OnAddGemButtonClicked();
		Assert.True(UI.shop.gameObject.activeSelf);
		Assert.Equal((false, true), (UI.shop.coinPage.activeSelf, UI.shop.gemPage.activeSelf));
		UI.OnAddCoinButtonClicked();
		Assert.Equal((true, false), (UI.shop.coinPage.activeSelf, UI.shop.gemPage.activeSelf));
		UI.shop.gameObject.SetActive(false);
		Player.Step();
		// With no CashActivity switch the cash prize is refused with activityServClosed.
		UI.onCashprizeBtnClicked();
		Assert.Equal(Words.activityServClosed, EasyTip);
		Assert.False(UI.cashprize.gameObject.activeSelf);

		// With CashActivity served, the panel opens only once the spin under way has ended.
		Serve(NetSevSwitchType.CashActivity);
		Restart("slots");
		Connect();
		UI.onSpinButtonClicked();
		UI.onCashprizeBtnClicked();
		Assert.False(UI.cashprize.gameObject.activeSelf);
		Run(2.1f);
		UI.onCashprizeBtnClicked();
		Assert.True(UI.cashprize.gameObject.activeSelf);
	}

	[Fact]
	public void QueuedWindowsShowOneAtATimeAndTheLastCloseResumes()
	{
		Load("slots");
		Player.Step();
		// Both windows are queued; only the first shows, and a spin is refused while it does.
		OrderlyWindow first = Window(), second = Window();
		int after = 0;
		UI.AddWindowToShowList(first);
		UI.AddWindowToShowList(second);
		UI.AddAfterWndAction(() => after++);
		Run(0.1f);
		Assert.Equal((true, false), (first.gameObject.activeSelf, second.gameObject.activeSelf));
		UI.onSpinButtonClicked();
		Assert.Equal(0, Data.slotPlayCount);

		// Closing the first shows the second. The after-action runs once, only when the last
		// window closes, and spins are allowed again.
		first.OnClicked();
		Run(0.1f);
		Assert.True(second.gameObject.activeSelf);
		Assert.Equal(0, after);
		second.OnClicked();
		Run(0.1f);
		Assert.Equal(1, after);
		UI.onSpinButtonClicked();
		Assert.Equal(1, Data.slotPlayCount);
	}

	[Fact]
	public void LevelWalkCrossesSeveralLevelsAtOnceAndStopsAt99()
	{
		Load("slots");
		Run(0.5f);
		// From level 1, 1200 exp crosses levels 2 to 5, and the returned reward is their sum,
		// 100+150+200+250 = 700; each level pays 50 more than the one before.
		Assert.Equal(100 + 150 + 200 + 250, UI.UpdateExp(1200));
		Run(12f);
		Assert.Equal(5, Data.level[Hero]);
		Assert.Equal("18", Shows("UIManager/slotBet/betNums1"));
		Assert.InRange(UI.lvlProgress.value, 0.39f, 0.41f);

		// Near the top, 120000 exp crosses only into level 99. Its reward, continuing the +50
		// steps, is 100 + 50·97 = 4950.
		Data.level[Hero] = 98;
		Data.exp[Hero] = 475300;
		Assert.Equal(4950, UI.UpdateExp(120000));
		Run(6f);
		Assert.Equal(99, Data.level[Hero]);
		Assert.InRange(UI.lvlProgress.value, 0.99f, 1.01f);
		// At 99 the bar is full and DynamicUpdataProgress is no longer scheduled; more exp returns
		// 0 and the level stays 99.
		Assert.False(UI.IsInvoking("DynamicUpdataProgress"));
		Assert.Equal(0, UI.UpdateExp(100000));
		Run(3f);
		Assert.Equal(99, Data.level[Hero]);
	}

	[Fact]
	public void CheatBookRowComesFirstAndTheDrawReachesEveryRow()
	{
		Load("slots");
		// Play counts 1 and 3 return the fixed rows 1 and 7. At count 2, 3000 draws must reach
		// every id from 0 to 8.
		Assert.Equal(1, SlotManager.DrawResult(1).m_id);
		Assert.Equal(7, SlotManager.DrawResult(3).m_id);
		HashSet<int> drawn = new HashSet<int>();
		for (int i = 0; i < 3000; i++)
			drawn.Add(SlotManager.DrawResult(2).m_id);
		Assert.Equal(Enumerable.Range(0, 9), drawn.OrderBy(id => id));
	}

	[Fact]
	public void StopAutoEndsAfterTheSpinUnderWayAndStopEndsTheSpinAtOnce()
	{
		Load("slots");
		Data.coins = 1000;
		Player.Step();
		GameObject auto50 = Find("UIManager/autoList/auto50");
		UIEventListener.Get(auto50).onClick(auto50);
		Run(1f);
		// Stopping auto spins during the first spin lets that spin finish: one play, 10 exp and
		// 1005 coins.
		UIEventListener.Get(UI.stopBtn_auto).onClick(UI.stopBtn_auto);
		Run(6f);
		Assert.Equal((1, 10, 1005L), (Data.slotPlayCount, Data.exp[Hero], Data.coins));
		Assert.True(UI.spinStart.activeSelf && !UI.stopBtn_auto.activeSelf);

		UI.onSpinButtonClicked();
		// Stop ends a manual spin by the next frame; that spin's exp is added, bringing it to 20.
		UIEventListener.Get(UI.stopBtn).onClick(UI.stopBtn);
		Player.Step();
		Assert.Equal((SlotState.Free, 20), (SlotManager.currentState, Data.exp[Hero]));
		Assert.True(UI.spinStart.activeSelf && !UI.stopBtn.activeSelf);
	}

	[Fact]
	public void PaidSpinsFillThePoolAndTheThirtiethJackpotPointWinsIt()
	{
		Load("slots");
		List<TableItemtbl_CheatBook> cheats = Tabletbl_CheatBook.Instance().ListData();
		// With slotPlayCount at 1000, the next two spins take these rows, with results 0 and then
		// 8.
		cheats.Add(new TableItemtbl_CheatBook { m_playCount = 1001, m_resultId = 0 });
		cheats.Add(new TableItemtbl_CheatBook { m_playCount = 1002, m_resultId = 8 });
		Data.coins = 1000;
		Data.freeLaba = 1;
		Data.poolCoins[Hero] = 500;
		Data.jackpotPoint_3rd = 29;
		Data.slotPlayCount = 1000;
		Player.Step();
		try
		{
			// The first spin is free, so neither the pool nor the jackpot points change.
			UI.onSpinButtonClicked();
			Run(2.1f);
			Assert.Equal((500, 29), (Data.poolCoins[Hero], Data.jackpotPoint_3rd));
			// The paid spin adds its 10 bet to the pool at once, making 510. Its result brings the
			// 30th point, which pays out the 510, resets the pool to 100 and the points to 0,
			// leaving coins at 1000 − 10 + 510.
			UI.onSpinButtonClicked();
			Assert.Equal("510", Shows("UIManager/poolCoins"));
			Run(2.1f);
			Assert.Equal((100, 0), (Data.poolCoins[Hero], Data.jackpotPoint_3rd));
			Assert.Equal(("100", "0"), (Shows("UIManager/poolCoins"), Shows("UIManager/jackpotcurr")));
			Assert.Contains("getPoint", UI.jackpotChartor.triggers);
			Run(4f);
			Assert.Equal(1000 - 10 + 510, Data.coins);
		}
		finally
		{
			// Removes the two appended rows even when an assertion has failed.
			cheats.RemoveRange(cheats.Count - 2, 2);
		}
	}

	[Fact]
	public void SpinsAreSavedOnPauseAndOnQuit()
	{
		Load("slots");
		Data.coins = 1000;
		Player.Step();
		// Each message must save: pause is sent with true, quit with no argument, and Skip(1)
		// forwards whatever arguments follow the name.
		foreach (object[] message in new[] { new object[] { "OnApplicationPause", true }, new object[] { "OnApplicationQuit" } })
		{
			UI.onSpinButtonClicked();
			Run(6f);
			var had = (Data.coins, Data.slotPlayCount, Data.exp[Hero]);
			Player.SendAll((string)message[0], message.Skip(1).ToArray());
			Restart("slots");
			Player.Step();
			Assert.Equal(had, (Data.coins, Data.slotPlayCount, Data.exp[Hero]));
		}
	}
}
