/*
 * Tests the start scene through UIManagerForStartScene: opening labels, stage paging by swipe,
 * unlocking, starting a stage, daily and milestone signing, the activity panel, sound settings,
 * saving, and the coin refill. The short helpers read objects under UIManagerForStartScene: On for
 * active, Grey for a gray sprite, Num for a digit display. Open loads the scene and runs setUp
 * before the first Step, so Start sees the prepared data; with net set it waits up to 100 frames
 * for switches. Days skips the first SingleSign found under sign, so index 0 is day one.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartSceneTests : TestGame
{
	/// <summary>
	/// Tips compared with EasyTip: Signed after a repeated sign, Unreached when a milestone claim
	/// falls short.
	/// </summary>
	const string Signed = "قد انتهيت التسجيل اليوم!", Unreached = "فشلت في اكمال المهمة!";

	static UIManagerForStartScene Ui => UIManagerForStartScene.Instance;
	static SoundManager Sound => SoundManager.Instance;
	static bool On(string path) => Find("UIManagerForStartScene/" + path).activeSelf;
	static bool Grey(string path) => Get<UISprite>("UIManagerForStartScene/" + path).color == Color.gray;
	static string Num(string path) => Shows("UIManagerForStartScene/" + path);
	/// <summary>
	/// Centers the ghh grid on the named stage child, which updates the page index, text,
	/// background and start button.
	/// </summary>
	static void Swipe(string stage) => Ui.ghh.GetComponent<UICenterOnChild>().CenterOn(Ui.ghh.transform.Find(stage));
	static SingleSign[] Days() => Ui.sign.GetComponentsInChildren<SingleSign>().Skip(1).ToArray();

	static void Open(Action setUp = null, bool net = false)
	{
		Load("start");
		setUp?.Invoke();
		Player.Step();
		for (int i = 0; i < 100 && net && !NetManager.Instance.HasGetSwitch; i++) Player.Step();
	}

	[Fact]
	public void OpeningShowsAccountRefillsCoinsAndDrawsStages()
	{
		Open(() =>
		{
			Data.coins = 10;
			// With no suits, ten minutes refill 10 coins here: 10 becomes 20, as asserted below.
			Data.lastCoinTick = DateTime.Now.AddMinutes(-10).Ticks;
			Data.level[2] = 5;
			Data.suitData = "2:1/20:3";
			Data.signedConuter = 2;
		});
		Assert.Equal(new[] { "20", "10", "5", "100" }, new[] { "userCoins", "userGems", "numLv_hero2", "poolcoins1" }.Select(Num));
		Assert.True(Ui.stagePageIdx == 0 && On("pageRow/page1") && On("des0") && On("stagesLocked2"));
		Assert.True(Ui.collectionSuitList_tomato[2].enabled && Ui.collectionSuitList_onion[2].enabled && Sound.musicPlaying == "start");
		// A sign count of 2 marks day two as signed and leaves day three unmarked.
		Assert.True(Days()[1].signed.activeSelf && !Days()[2].signed.activeSelf);
	}

	[Fact]
	public void SwipingMovesPageTextBackgroundAndStartButton()
	{
		Serve(NetSevSwitchType.SlotStage);
		Open(null, true);
		Swipe("stage2");
		// Stage 2 is locked at the default coins, so start is grey; stage 3 is usable because
		// SlotStage is served.
		Assert.True(Ui.stagePageIdx == 1 && On("pageRow/page2") && !On("des0") && Grey("startBtn"));
		Assert.Equal((Words.stageDes1, "_texturebgs2"), (Ui.des1.text, Ui._uitextureBg.mainTexture.name));
		Swipe("stage3");
		Assert.True(Ui.stagePageIdx == 2 && On("pageRow/page3holder/page3") && On("des2") && !Grey("startBtn"));
	}

	[Fact]
	public void UnlockingStageTwoPlaysTheLockThenOpensAndSaves()
	{
		Open();
		Swipe("stage2");
		Data.coins = 600;
		// With 600 coins the unlock plays its animator trigger first. After 0.9 s the lock entry
		// is still 0 and the unlock sound has played; 0.2 s later it is 1 and saved as "1,1,1".
		Ui.OnLockMaskClick();
		Assert.Contains("unlock", Ui.canUnlocks[1].GetComponent<Animator>().triggers);
		Run(0.9f);
		Assert.Equal((0, "sys_unlock"), (Data.stageLockInfos[1], Sound.lastSound));
		Run(0.2f);
		Assert.Equal((1, "1,1,1"), (Data.stageLockInfos[1], PlayerPrefs.GetString("stageLockInfos")));
		Assert.True(On("stagesNormal2") && !On("stagesLocked2"));
	}

	[Fact]
	public void StartShowsTheGiftFirstThenEntersThePageStage()
	{
		Serve(NetSevSwitchType.PopGift, NetSevSwitchType.SlotStage);
		Open(null, true);
		// PopGift makes the first start show the gift pack and request no scene; closing it goes
		// to loading with main and Tomato for page 0.
		Ui.btnStartClick();
		Assert.True(Ui.libao_1RMB.activeSelf && Player.requestedScene == null);
		Ui.libao_1RMB.SetActive(false);
		Assert.Equal(("loading", "main", HeroType.Tomato), (Player.requestedScene, Data.gotoSceneName, Data.curChooseHero));
		Swipe("stage3");
		Ui.btnStartClick();
		Assert.Equal(("slots", HeroType.Zhangyu), (Data.gotoSceneName, Data.curChooseHero));
	}

	[Fact]
	public void LaunchPackFromTheSwitchFetchedBeforeTheStartPageLeadsToTheActivityPanel()
	{
		Serve(NetSevSwitchType.PopGift);
		// Switches are fetched before the start page loads; the pack still shows on opening, and
		// closing it opens startActivity.
		Program.Connect();
		Open();
		Assert.True(Ui.libao_1RMB.activeSelf);
		Ui.libao_1RMB.SetActive(false);
		Assert.True(On("startActivity"));
	}

	[Fact]
	public void DailySignMarksTheDayGrantsTheRewardOnce()
	{
		Open();
		Ui.OnSignButtonClicked();
		// The first sign marks day one, credits 200 coins, greys the button and closes the panel;
		// a second tap only shows Signed.
		Ui.sign.OnSignButtonClicked();
		Assert.True(Days()[0].signed.activeSelf && On("rewardMultiPrefab(Clone)") && Grey("sign/signBtn") && !On("sign"));
		Assert.Equal((1, 1, 200L, "200"), (Data.signedConuter, Data.dailySigned, Data.coins, Num("userCoins")));
		Ui.sign.OnSignButtonClicked();
		Assert.Equal((Signed, 1, 200L), (EasyTip, Data.signedConuter, Data.coins));
	}

	[Fact]
	public void ActivityPanelRoutesClicksAndLeadsToTheSlideTutorial()
	{
		Serve(NetSevSwitchType.CashActivity, NetSevSwitchType.SlotStage);
		Open(null, true);
		Ui.ShowStartActivity();
		Player.Step();
		StartActivityItem[] items = Ui.startActivity.items;
		// With CashActivity on, item 3 shows and item 4 does not.
		Assert.True(items[3].gameObject.activeSelf && !items[4].gameObject.activeSelf);
		PlatformInterface.getInstance().answerPaidForTest = true;
		// Paid item 0 leaves coins at 300 and clears its badge.
		items[0].OnClicked();
		Run(1);
		Assert.True(Data.coins == 300 && !items[0].newMsg.activeSelf);
		items[2].OnClicked();
		Ui.sign.OnSignButtonClicked();
		items[3].OnClicked();
		Assert.Equal(("loading", "slots"), (Player.requestedScene, Data.gotoSceneName));
		// The gift pack's badge is still up when the panel checks.
		Ui.startActivity.gameObject.SetActive(false);
		Assert.True(On("trggeButtonNewMsg") && On("slideGuide"));
		// The slide guide takes the click only after 1.1 s; it then destroys itself and saves
		// TeachView_SlideToStage as 1.
		Run(1.1f);
		Ui.slideGuide.OnClicked();
		Player.Step();
		Assert.True(Ui.slideGuide == null && PlayerPrefs.GetInt("TeachView_SlideToStage", 0) == 1);
		Ui.ShowStartActivity();
		Ui.startActivity.gameObject.SetActive(false);
		// The panel shown a second time clears the trigger button's badge.
		Assert.False(On("trggeButtonNewMsg"));
	}

	[Fact]
	public void SettingsSwitchMusicAndEffects()
	{
		// Music starts off, so turning it on must start the start track.
		Open(() => Data.music = 0);
		SoundSetting s = Ui.soundSetting;
		s.music.value = true;
		s.OnMusicValueChanged();
		Assert.Equal(("start", 1, true), (Sound.musicPlaying, Data.music, Sound.musicVolumeOn));
		s.soundEffect.value = false;
		s.OnSoundEffectValueChanged();
		Assert.Equal((0, false), (Data.sound, Sound.fxVolumeOn));
		// These only have to run without throwing, since Player.rethrow makes any exception fail
		// the test.
		s.OnLikeUsClicked();
		s.OnInviteFriendsClicked();
		Ui.OnMoveGameClicked();
	}

	[Fact]
	public void HelpAndCollectionPagesPageThroughWithIndicators()
	{
		Open();
		StartHelp help = Get<StartHelp>("StartHelp");
		help.grid.CenterOn(help.grid.transform.Find("help3"));
		// Centering on help3 lights page icon 2 and turns off icon 0.
		Assert.True(help.pageIcon[2].enabled && !help.pageIcon[0].enabled);
		startCollectionItems c = Ui.collectionItems;
		// After two right clicks bar 1 shows and the right button hides; one left click returns to
		// bar 0 and hides the left button.
		c.OnRightButtonClicked();
		c.OnRightButtonClicked();
		Assert.True(c.itemBars[1].activeSelf && c.lights[1].activeSelf && !c.itemBars[0].activeSelf && !c.rightalidButton.activeSelf);
		c.OnLeftButtonClicked();
		Assert.True(c.itemBars[0].activeSelf && !c.lights[1].activeSelf && !c.leftValidButton.activeSelf);
	}

	[Fact]
	public void PauseFocusLossAndQuitSave()
	{
		Open();
		(Data.coins, Data.music, Data.stageLockInfos[1], Data.signedConuter, Data.Libao1Get) = (321, 0, 1, 3, 1);
		// Pause writes all five keys as strings, with stageLockInfos joined as "1,1,1"; losing
		// focus then saves coins, and quitting saves gems.
		Player.SendAll("OnApplicationPause", true);
		string[] keys = { "coins", "music", "stageLockInfos", "signedConuter", "Libao1Get" };
		Assert.Equal(new[] { "321", "0", "1,1,1", "3", "1" }, keys.Select(k => PlayerPrefs.GetString(k)));
		Data.coins = 400;
		Player.SendAll("OnApplicationFocus", false);
		Data.gems = 50;
		Player.SendAll("OnApplicationQuit");
		Assert.Equal(("400", "50"), (PlayerPrefs.GetString("coins"), PlayerPrefs.GetString("gems")));
	}

	[Fact]
	public void RefillCountsWholeIntervalsToTheLimitOnFirstEntry()
	{
		Open(() => (Data.coins, Data.lastCoinTick) = (95, DateTime.Now.AddMinutes(-10).Ticks));
		// Without suits the limit is 100, so 95 plus ten minutes of refill stops at 100.
		Assert.Equal(100, Data.coins);
		// Limit 120, a coin every 50 s.
		Restart("start");
		(Data.coins, Data.Hero0Suit[0], Data.Hero1Suit[0], Data.lastCoinTick) = (100, 2, 5, DateTime.Now.AddSeconds(-530).Ticks);
		// 530 s holds 10 whole 50 s intervals, and the 30 s left over is dropped: 100 becomes 110.
		Player.Step();
		Assert.Equal(110, Data.coins);
		// Back from a stage in the same launch.
		Open(() => Data.lastCoinTick = DateTime.Now.AddHours(-1).Ticks);
		// An hour-old tick adds nothing here, so 110 stays.
		Assert.Equal((110L, "110"), (Data.coins, Num("userCoins")));
	}

	[Fact]
	public void FirstPageIsTheRichestStageTheCoinsReach()
	{
		Open(() => Data.coins = 499);
		Assert.Equal(0, Ui.stagePageIdx);
		Restart("start");
		Data.coins = 500;
		Player.Step();
		// 499 coins open on page 0 and 500 on page 1, so the page turns at exactly 500.
		Assert.Equal(1, Ui.stagePageIdx);
	}

	[Fact]
	public void LockedStageWithTooFewCoinsTellsWhatItNeeds()
	{
		Open();
		Swipe("stage2");
		// Too few coins for stage 2: the tip shows that stage's requirement, start is refused with
		// a tooltip, and the tooltip closes within 2.5 s.
		Ui.OnLockMaskClick();
		Assert.Equal(Words.stageLockInfo[1], EasyTip);
		Ui.btnStartClick();
		Assert.True(Player.requestedScene == null && Find("Tooltip").activeSelf);
		Run(2.5f);
		Assert.False(Find("Tooltip").activeSelf);
	}

	[Fact]
	public void MilestoneProgressAndOnceOnlyClaim()
	{
		Open(() => (Data.signedConuter, Data.dailySigned) = (10, 1));
		// 10 signs reach the target of 7. Claiming it sets totalSignedReward to 7, and the bar
		// toward 15 reads (10−7)/(15−7) = 0.375.
		Assert.True(Num("sign/numTarget") == "7" && !Grey("sign/totalSignBtn"));
		Ui.sign.OnTotalSignedRewardButtonClicked();
		Assert.True(Data.totalSignedReward == 7 && Data.coins == 600 && Grey("sign/totalSignBtn"));
		Assert.Equal(("15", 0.375f), (Num("sign/numTarget"), Ui.sign.totalSignedProgress.value));
		long coins = Data.coins;
		Ui.sign.OnTotalSignedRewardButtonClicked();
		// A second claim, short of 15, shows Unreached and changes nothing.
		Assert.Equal((Unreached, 7, coins), (EasyTip, Data.totalSignedReward, Data.coins));
	}

	[Fact]
	public void CalendarEndsWithDayThirty()
	{
		Open(() => (Data.signedConuter, Data.totalSignedReward) = (29, 15));
		Ui.sign.OnSignButtonClicked();
		// Signing day 30 credits a skill2 and marks the last day. Milestone 30 can be claimed
		// once, and a second claim shows AlreadyReward.
		Assert.True(Data.signedConuter == 30 && Data.skill2Num == 1 && Days()[29].signed.activeSelf);
		Ui.sign.OnTotalSignedRewardButtonClicked();
		Assert.Equal(30, Data.totalSignedReward);
		Ui.sign.OnTotalSignedRewardButtonClicked();
		Assert.Equal(Words.AlreadyReward, EasyTip);
		Restart("start");
		Data.signedConuter = 30;
		Player.Step();
		Ui.sign.OnSignButtonClicked();
		// With all 30 days signed, a sign shows Signed and the count stays at 30.
		Assert.Equal((1, Signed, 30), (Data.dailySigned, EasyTip, Data.signedConuter));
	}
}
