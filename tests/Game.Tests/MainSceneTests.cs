/*
 * Drives the main scene through the TestGame helpers to check its UI: the tooltip and its buttons,
 * the new-monster window, the rating prompt, coin counting at the board edges, the window queue
 * and the daily missions. Play loads the scene with fixed Data so the rating prompt and a new day
 * stay out of the way. Player.Step or Run then lets frames pass so queued windows and timers act.
 * Most checks read the global Data fields and the active state of objects found by path.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainSceneTests : TestGame
{
	static UIManagerForMainScene UI { get { return UIManagerForMainScene.Instance; } }

	/// <summary>
	/// Data is set only after the first Load, so a hero other than Tomato needs a second Load for
	/// the scene to start with it; pinglunRefused keeps the rating prompt shut, and newDay false
	/// with fixed mission strings keeps the missions as set.
	/// </summary>
	static void Play(HeroType hero = HeroType.Tomato)
	{
		Load("main");
		Data.curChooseHero = hero;
		Data.pinglunRefused = 1;
		Data.newDay = false;
		Data.dailyMissionIDs = "012";
		Data.dailyMissionNeedNum = "000";
		if (hero != HeroType.Tomato)
			Load("main");
		Player.Step();
	}

	/// <summary>
	/// ShowTip drops a new tip while one is open (see the first test), so the tooltip is hidden
	/// before each call.
	/// </summary>
	static string ButtonsOf(TooltipType type)
	{
		Tooltip.Instance.gameObject.SetActive(false);
		Tooltip.Instance.ShowTip("", type);
		return Buttons();
	}

	static string Buttons()
	{
		string[] names = { "button_get", "button_tans", "button2", "tomatoIcon", "closeBtn" };
		// Active buttons are listed in this fixed order; an empty string means no button shows.
		return string.Join(",", names.Where(n => Find("Tooltip/" + n).activeSelf));
	}

	[Fact]
	public void TipShowsItsButtonsGetOpensShopFreeGivesCoinsEasyTipGoes()
	{
		Play();
		Tooltip.Instance.ShowTip(Words.NotEnoughCoin, TooltipType.ToShopOrWatchAD);
		// The second tip is dropped: the content and buttons stay those of the first.
		Tooltip.Instance.ShowTip("dropped", TooltipType.NoButton);
		Assert.Equal("button2", Buttons());
		Assert.Equal(Words.NotEnoughCoin, Get<UILabel>("Tooltip/content").text);
		Assert.False(EasyTouch.GetEnabled());
		Tooltip.Instance.OnGetBtnClicked();
		Assert.True(Find("UIManagerForMainScene/shop/coinPage").activeInHierarchy);
		Tooltip.Instance.OnFreeBtnClicked();
		// The scene starts with 100 coins, so the free button gave 30; the stub advert reports
		// itself watched at once.
		Assert.Equal(130, Data.coins);
		Assert.Equal(1, Data.dailyADRewardNum_shop);
		Assert.True(Find("UIManagerForMainScene/rewardMultiPrefab(Clone)").activeSelf);
		Assert.False(Tooltip.Instance.gameObject.activeSelf);

		Tooltip.Instance.ShowEasyTip("hello");
		Assert.Equal("hello", EasyTip);
		// An easy tip hides itself after about two seconds, and a new tip is accepted after that.
		Run(2.1f);
		Assert.False(Tooltip.Instance.gameObject.activeSelf);
		Tooltip.Instance.ShowTip("again", TooltipType.NoButton);
		Assert.Equal("again", Get<UILabel>("Tooltip/content").text);
	}

	[Fact]
	public void TipTypesDecideButtonsAndWhatGetDoes()
	{
		Play();
		foreach (TooltipType t in new[] { TooltipType.NoButton, TooltipType.BuySucess, TooltipType.BuyFail })
			Assert.Equal("closeBtn", ButtonsOf(t));
		Assert.Equal("button_get,closeBtn", ButtonsOf(TooltipType.Button_toShop));
		Assert.Equal("button_tans,closeBtn", ButtonsOf(TooltipType.Button_transStage));
		Assert.Equal("", ButtonsOf(TooltipType.AlphaVersion));
		Assert.Equal("button_get", ButtonsOf(TooltipType.TeachBossReward));
		Assert.Equal("button_get,tomatoIcon", ButtonsOf(TooltipType.Gift4FstNoCoin));
		Tooltip.Instance.OnGetBtnClicked();
		Tooltip.Instance.OnGetBtnClicked();
		// Starting gems are 10, so 17 means the gift was given once though Get was clicked twice.
		Assert.Equal(17, Data.gems);
		ButtonsOf(TooltipType.TeachBossReward);
		Tooltip.Instance.OnGetBtnClicked();
		// 100 starting coins plus 500.
		Assert.Equal(600, Data.coins);
		Tooltip.Instance.gameObject.SetActive(false);
		Tooltip.Instance.ShowTip(Words.NotEnoughGem, TooltipType.Button_toShop);
		Tooltip.Instance.OnGetBtnClicked();
		Assert.True(Find("UIManagerForMainScene/shop/gemPage").activeInHierarchy);
		ButtonsOf(TooltipType.Button_transStage);
		Tooltip.Instance.OnGetBtnClicked();
		// Moving to another stage goes through the loading scene, switches the hero to Onion, aims
		// at main and unlocks stage 1.
		Assert.Equal("loading", Player.requestedScene);
		Assert.True(Data.curChooseHero == HeroType.Onion && Data.gotoSceneName == "main" && Data.stageLockInfos[1] == 1);
	}

	[Fact]
	public void NewMonstersShowOnceEachAndCloseOnlyAfterTwoSeconds()
	{
		Play();
		NewMonster window = Get<NewMonster>("NewMonster");
		window.AddItem(Get<monster>("monster1"));
		window.AddItem(Get<monster>("monster2"));
		// monster1 is added twice, but it shows only once.
		window.AddItem(Get<monster>("monster1"));
		Run(0.1f);
		Assert.Equal("monster Tomato1", Get<UILabel>("NewMonster/name").text);
		Assert.Equal("what Tomato1 does", Get<UILabel>("NewMonster/des").text);
		Assert.True(Find("NewMonster/monsters1").activeSelf);
		Assert.True(Data.IsMonsterSpawned(MonsterType.Tomato1));
		Assert.False(EasyTouch.GetEnabled());
		// At 1.6 s a mask click leaves the window open; at 2.2 s it closes it, so closing needs
		// two seconds.
		Run(1.5f);
		UI.OnMaskClicked();
		Assert.True(window.gameObject.activeSelf);
		Run(0.6f);
		UI.OnMaskClicked();
		Assert.False(window.gameObject.activeSelf);
		Run(0.1f);
		// The next queued monster replaces the first, and only its model is active.
		Assert.Equal("monster Tomato2", Get<UILabel>("NewMonster/name").text);
		Assert.True(Find("NewMonster/monsters2").activeSelf);
		Assert.False(Find("NewMonster/monsters1").activeSelf);
		Run(2.1f);
		UI.OnMaskClicked();
		Run(0.1f);
		// The repeated monster1 gives no third window, and touch returns once the queue is empty.
		Assert.False(window.gameObject.activeSelf);
		Assert.True(EasyTouch.GetEnabled());
	}

	[Fact]
	public void OtherHeroGetsOnionMonstersAndCoinGift()
	{
		Play(HeroType.Onion);
		Get<NewMonster>("NewMonster").AddItem(Get<monster>("monster3"));
		Run(0.1f);
		// With the Onion hero, monster3 is Onion3 and its model is monsters14; the first-time gift
		// below gives 300 coins and no gems.
		Assert.True(Find("NewMonster/monsters14").activeSelf);
		Assert.True(Data.IsMonsterSpawned(MonsterType.Onion3));
		Find("NewMonster").SetActive(false);
		Assert.Equal("button_get", ButtonsOf(TooltipType.Gift4FstNoCoin));
		Tooltip.Instance.OnGetBtnClicked();
		Assert.Equal(400, Data.coins);
		Assert.Equal(10, Data.gems);
	}

	[Fact]
	public void VoteAcceptGivesGemsAndOpensReviewRefuseAndLaterSetFlags()
	{
		Play();
		Vote vote = Get<Vote>("Vote");
		Vote refuse = UnityEngine.Object.Instantiate(vote);
		Vote later = UnityEngine.Object.Instantiate(vote);
		UI.AddWindowToShowList(vote, false);
		Run(0.1f);
		Assert.True(vote.gameObject.activeSelf);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// The stub platform writes the review-page request to the console, so output is captured
		// around the accept click.
		Console.SetOut(log);
		vote.OnAcceptBtnClicked();
		Console.SetOut(console);
		refuse.OnRefuseBtnClicked();
		later.OnLaterBtnClicked();
		Player.Step();
		Assert.Contains("review page", log.ToString());
		// 10 starting gems plus 20 for accepting.
		Assert.Equal(30, Data.gems);
		Assert.Equal("30", Shows("UIManagerForMainScene/gems"));
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Data.pinglunFinished, Data.pinglunRefused, Data.dailyPinglunFinished });
		// Each button closes its prompt and destroys it; after a Step, == null holds for the
		// destroyed objects.
		Assert.True(vote == null && refuse == null && later == null);
	}

	[Fact]
	public void CoinsPastFrontEdgeCountSidesAndMapLosePushboxAndWallStay()
	{
		Play();
		Player.Send(Find("frontEdge"), "OnCollisionEnter", new Collision(Find("coin1")));
		Player.Send(Find("flanks"), "OnTriggerEnter", Get<BoxCollider>("coin2"));
		Player.Send(Find("map"), "OnTriggerEnter", Get<BoxCollider>("coin3"));
		Player.Send(Find("frontEdge"), "OnCollisionEnter", new Collision(Find("pushbox")));
		Player.Send(Find("frontEdge"), "OnCollisionEnter", new Collision(Find("wall")));
		Player.Send(Find("flanks"), "OnTriggerEnter", Get<BoxCollider>("pushbox"));
		Player.Send(Find("flanks"), "OnTriggerEnter", Get<BoxCollider>("wall"));
		Player.Step();
		// Only coin1, past the front edge, counts: coins go from 100 to 101 and the daily count to
		// 1, while coin2 in the flanks and coin3 on the map are removed without counting.
		Assert.Equal(101, Data.coins);
		Assert.Equal(1, Data.dailyGetCoins);
		Assert.Equal("101", Shows("UIManagerForMainScene/coins"));
		Assert.Equal("1", Shows("UIManagerForMainScene/dailyMissionMgr/currentNum"));
		foreach (string lost in new[] { "coin1", "coin2", "coin3" })
			Assert.Throws<ArgumentException>(() => Find(lost));
		// The push box and the wall survive every edge, and coin4 was never touched.
		Assert.True(Find("coin4") != null && Find("pushbox") != null && Find("wall") != null);
	}

	[Fact]
	public void WindowQueueShowsOneAtATimeFrontFirstAndRunsEachAfterActionOnce()
	{
		Play();
		Vote a = Get<Vote>("Vote");
		Vote b = UnityEngine.Object.Instantiate(a);
		Vote c = UnityEngine.Object.Instantiate(a);
		string ran = "";
		UI.AddAfterWndAction(() => ran += "x");
		UI.AddAfterWndAction(() => ran += "y");
		UI.AddWindowToShowList(a, false);
		Run(0.1f);
		UI.AddWindowToShowList(b, false);
		// true puts c at the front of the queue, so c shows right after a though b was added
		// first; only one window shows at a time.
		UI.AddWindowToShowList(c, true);
		Run(0.1f);
		Assert.True(a.gameObject.activeSelf && !b.gameObject.activeSelf && !c.gameObject.activeSelf);
		a.gameObject.SetActive(false);
		Run(0.1f);
		Assert.True(c.gameObject.activeSelf && !b.gameObject.activeSelf);
		c.gameObject.SetActive(false);
		Run(0.1f);
		Assert.True(b.gameObject.activeSelf);
		Assert.True(UI.HasOrderlyWindowToShow());
		// The shop is not a queued window: opening and closing it while b shows runs no
		// after-action and leaves touch off.
		UI.ShowCoinShop();
		UI.shop.gameObject.SetActive(false);
		Run(0.1f);
		Assert.False(EasyTouch.GetEnabled());
		Assert.Equal("", ran);
		// Closing the last queued window runs only the first after-action and turns touch back on.
		b.gameObject.SetActive(false);
		Run(0.1f);
		Assert.False(UI.HasOrderlyWindowToShow());
		Assert.Equal("x", ran);
		Assert.True(EasyTouch.GetEnabled());
		UI.ShowCoinShop();
		Assert.False(EasyTouch.GetEnabled());
		UI.shop.gameObject.SetActive(false);
		UI.ShowCoinShop();
		UI.shop.gameObject.SetActive(false);
		// Each after-action runs once, in the order added; the second has run by the end of these
		// shop opens and closes, with no frame run between them.
		Assert.Equal("xy", ran);
	}

	[Fact]
	public void SmallComponentsWorkWhereTheSceneUsesThem()
	{
		Play();
		numIcon icon = Get<numIcon>("coinIcon");
		icon.UpdateIcon(100);
		// With 100 only the first icon shows; with 201 the third shows.
		Assert.True(icon.icons[0].activeSelf && !icon.icons[1].activeSelf);
		icon.UpdateIcon(201);
		Assert.True(icon.icons[2].activeSelf && !icon.icons[0].activeSelf);
		Assert.Equal("Button", Get<Animation>("buttonAnim").playing);
		Assert.Same(Get<Animation>("buttonAnim"), Get<UIPlayAnimation>("buttonAnim").target);
		UIViewport viewport = Get<UIViewport>("viewport");
		// On the stub's fixed 1280 by 720 screen, corners at (0, 720) and (640, 360) give x 0/1280
		// = 0, y 360/720 = 0.5, width 640/1280 = 0.5 and height 360/720 = 0.5.
		viewport.topLeft.position = new Vector3(0, 720, 0);
		viewport.bottomRight.position = new Vector3(640, 360, 0);
		Player.Step();
		Assert.Equal(new Rect(0, 0.5f, 0.5f, 0.5f), Get<Camera>("viewport").rect);
	}

	[Fact]
	public void DailyMissionsAreDrawnOnceADay()
	{
		Load("main");
		Data.pinglunRefused = 1;
		Player.Step();
		// The first load draws missions; reloading on the same day must keep the ids, the needs
		// and the current index of 1.
		var drawn = (Data.dailyMissionIDs, Data.dailyMissionNeedNum);
		Data.dailyMissionCurrIdx = 1;
		Load("main");
		Player.Step();
		Assert.Equal((drawn.Item1, drawn.Item2, 1), (Data.dailyMissionIDs, Data.dailyMissionNeedNum, Data.dailyMissionCurrIdx));
		Assert.Equal(3, Data.dailyMissionNeedNum.Length);
		// A new day draws again; the draw is random, so only the length of the three needs is
		// checked.
		Data.newDay = true;
		Load("main");
		Player.Step();
		Assert.Equal(3, Data.dailyMissionNeedNum.Length);
	}

	[Fact]
	public void RatingPromptShowsUntilRatedOrPutOffForTheDay()
	{
		// Without Play's flags, the rating prompt opens shortly after loading.
		Load("main");
		Run(0.1f);
		Assert.True(Find("Vote").activeSelf);
		Get<Vote>("Vote").OnLaterBtnClicked();
		// Later is saved and survives a restart, keeping the prompt shut for the rest of the day.
		Data.SaveAllData();
		Restart("main");
		Run(0.1f);
		Assert.False(Find("Vote").activeSelf);

		// Moving lastDay to yesterday in yyyyMMdd form makes the next start a new day, so the
		// prompt shows again.
		PlayerPrefs.SetString("lastDay", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
		Restart("main");
		Run(0.1f);
		Assert.True(Find("Vote").activeSelf);
		long gems = Data.gems;
		Get<Vote>("Vote").OnAcceptBtnClicked();
		Assert.Equal(gems + 20, Data.gems);
		// After accepting, the prompt stays shut on the next load.
		Load("main");
		Run(0.1f);
		Assert.False(Find("Vote").activeSelf);
	}
}
