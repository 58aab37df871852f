/*
 * Tests the main scene's tutorials through TeachManager, and the daily missions panel. Play loads
 * main, sets pinglunRefused to 1 and, when ids are given, writes three mission ids, zero progress
 * and a current index with newDay cleared, all before the first Step runs Start. Coin delivers a
 * coin collision to frontEdge, and LabaTurn opens a laba turn and counts it; each then steps a
 * frame so the panel can update. Clone finds instantiated tutorial prefabs under TeachManager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialMissionTests : TestGame
{
	static TeachManager Teach { get { return TeachManager.Instance; } }
	static dailyMissionScreenManager Missions { get { return UIManagerForMainScene.Instance.dailyMissionMgr; } }
	const string Panel = "UIManagerForMainScene/dailyMissionMgr/";

	static void Play(string ids = null, int idx = 0)
	{
		Load("main");
		Data.pinglunRefused = 1;
		if (ids != null)
		{
			Data.newDay = false;
			Data.dailyMissionIDs = ids;
			Data.dailyMissionNeedNum = "000";
			Data.dailyMissionCurrIdx = idx;
		}
		Player.Step();
	}

	static GameObject Clone(string name) { return Find("TeachManager/" + name + "(Clone)"); }

	static void Coin()
	{
		GameObject coin = new GameObject("coin");
		// A new Collision wrapping the coin object is sent as OnCollisionEnter to frontEdge.
		Player.Send(Find("frontEdge"), "OnCollisionEnter", new Collision(coin));
		Player.Step();
	}

	static void LabaTurn()
	{
		gameManager.Instance.labaPanel.SetActive(false);
		gameManager.Instance.openLABA();
		Data.UpdateTodayLaBaNum();
		Player.Step();
	}

	[Fact]
	public void TutorialPausesIgnoresEarlyTapIsSavedOpensMissionsAndIsNotLoadedAgain()
	{
		Play();
		// The view shows after 0.1 s, pauses the game and disables EasyTouch.
		Assert.True(Teach.ShowTeachView(TeachType_View.Data));
		Run(0.1f);
		Assert.True(Clone("TeachView_Data").activeSelf);
		Assert.True(gameManager.Instance.bPause);
		Assert.False(EasyTouch.GetEnabled());
		Run(1.5f);
		// A tap at 1.6 s is ignored. The tap at 2.1 s closes the view, saves TeachView_Data as 1,
		// opens missions and resumes the game.
		Teach.OnTeachMaskClicked();
		Assert.True(Clone("TeachView_Data").activeSelf);
		Run(0.5f);
		Teach.OnTeachMaskClicked();
		Player.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("TeachView_Data"));
		Assert.True(Missions.gameObject.activeSelf);
		Assert.False(gameManager.Instance.bPause);
		Assert.True(EasyTouch.GetEnabled());

		Restart("main");
		Player.Step();
		// After a restart no clone exists, so looking it up throws. Data is refused, while
		// FirstBoss, never shown, is accepted.
		Assert.Throws<System.ArgumentException>(() => Clone("TeachView_Data"));
		Assert.False(Teach.ShowTeachView(TeachType_View.Data));
		Assert.True(Teach.ShowTeachView(TeachType_View.FirstBoss));
	}

	[Fact]
	public void TutorialEndsStartWhatFollowsAndGuideChainSkipsUnfinishedStep()
	{
		Play();
		TeachManager.stTargetMonPos = new Vector3(700, 400, 0);
		Teach.ShowTeachView(TeachType_View.KillMon_coin);
		Run(0.1f);
		Assert.Equal(60, Clone("TeachView_KillMon_coin").transform.Find("targetPanel").position.x);
		// combocoin shows with this view and hides when it closes.
		Assert.True(Teach.combocoin.activeSelf);
		Run(1f);
		Teach.OnTeachMaskClicked();
		Assert.False(Teach.combocoin.activeSelf);
		Teach.ShowTeachView(TeachType_View.KillMon_LaBa);
		Run(1.1f);
		// Closing KillMon_LaBa opens the laba panel and counts one daily laba.
		Teach.OnTeachMaskClicked();
		Assert.True(gameManager.Instance.labaPanel.activeSelf);
		Assert.Equal(1, Data.dailyLabaNum);

		// Suit_mix is asked for first but Suit_use is the one shown. After Suit_use is clicked and
		// saved, mix appears between 0.4 s and 0.6 s later.
		Teach.CheckShowGuideTeach(TeachType_Guide.Suit_mix);
		Teach.CheckShowGuideTeach(TeachType_Guide.Suit_use);
		Run(0.1f);
		Assert.False(Clone("TeachGuide_Suit_mix").activeSelf);
		Assert.True(Clone("TeachGuide_Suit_use").activeSelf);
		Assert.False(Teach.collectionBtn.activeSelf);
		Assert.True(UIManagerForMainScene.Instance.menuBars.activeSelf);
		Teach.OnGuideTeachBtnClicked();
		Assert.Equal(1, PlayerPrefs.GetInt("TeachGuide_Suit_use"));
		Assert.True(Teach.collectionBtn.activeSelf);
		Run(0.4f);
		Assert.False(Clone("TeachGuide_Suit_mix").activeSelf);
		Run(0.2f);
		Assert.True(Clone("TeachGuide_Suit_mix").activeSelf);
		Assert.False(Teach.collectionSuitMixBtn.activeSelf);
		Teach.CheckShowGuideTeach(TeachType_Guide.Suit_skillPower);
		Teach.OnGuideTeachBtnClicked();
		Assert.True(Teach.collectionSuitMixBtn.activeSelf);
		// Asking for Suit_getSkill hides the unfinished Suit_skillPower. Its click grants skill 0,
		// with power 100, and shows the skill button.
		Teach.CheckShowGuideTeach(TeachType_Guide.Suit_getSkill);
		Run(0.1f);
		Assert.False(Clone("TeachGuide_Suit_skillPower").activeSelf);
		Teach.OnGuideTeachBtnClicked();
		Assert.Equal(1, Data.ownSkill[0]);
		Assert.Equal(100, Data.heroSkill[0]);
		Assert.True(UIManagerForMainScene.Instance.heroSkillButtons[0].activeSelf);

		Teach.ShowTeachView(TeachType_View.SwitchScene);
		Run(1.1f);
		Teach.OnTeachMaskClicked();
		// Closing SwitchScene requests the loading scene.
		Assert.Equal("loading", Player.requestedScene);
	}

	[Fact]
	public void MissionsProgressRewardAndStartTheNextFromZeroUntilAllDone()
	{
		// Mission 0 needs 200 coins collected, so one coin on top of 199 completes it. The index
		// moves to 1 and the counter restarts at 0.
		Play("010");
		Data.dailyGetCoins = 199;
		Coin();
		Assert.Equal(151, Data.coins);
		Assert.Equal(1, Data.dailyMissionCurrIdx);
		Assert.Equal(0, Data.dailyGetCoins);
		Assert.True(Find("UIManagerForMainScene/rewardMultiPrefab(Clone)/missionTitle").activeSelf);
		Assert.Equal("0", Shows(Panel + "currentNum"));
		Assert.Equal("3", Shows(Panel + "totalNum"));
		// Mission 1 here needs three laba turns; after one the bar reads 1/3, checked to 3
		// decimals.
		LabaTurn();
		Assert.Equal(-2, gameManager.Instance.openLABA());
		Assert.Equal("1", Shows(Panel + "currentNum"));
		Assert.Equal(1 / 3f, UIManagerForMainScene.Instance.missionProgress.value, 3);
		LabaTurn();
		LabaTurn();
		Assert.Equal(2, Data.dailyMissionCurrIdx);
		// The badge shows one unfinished mission left.
		Assert.Equal("1", Shows("UIManagerForMainScene/dailyMissionBadge/numDailyMissions"));
		Data.dailyGetCoins = 199;
		Coin();
		// The third mission, id 0 again, completes at index 3, which counts as all done: finished
		// widgets show and the badge hides.
		Assert.Equal(3, Data.dailyMissionCurrIdx);
		Assert.True(Missions.bMissionCompleted);
		Assert.True(Missions.finishedWidgets.All(w => w.activeSelf) && !Missions.unFinishedWidgets.Any(w => w.activeSelf));
		Assert.False(Find("UIManagerForMainScene/dailyMissionBadge").activeSelf);
	}

	[Fact]
	public void NewDayDrawsThreeMissionsShowsTheFirstAndKeepsThemAfterRestart()
	{
		// Expected target and reward for each mission id 0 through 8, indexed by the id's digit.
		int[] target = { 200, 5, 6, 1, 6, 6, 1, 10, 3 }, reward = { 50, 100, 300, 1, 2, 3, 1, 100, 5 };
		Play();
		string ids = Data.dailyMissionIDs;
		// A new day draws three different digits.
		Assert.Equal(3, ids.Distinct().Count());
		// Subtracting '0' from the character gives the id.
		int first = ids[0] - '0';
		Assert.Equal(first, Missions.currMission.id);
		Assert.Equal(target[first].ToString(), Shows(Panel + "totalNum"));
		Assert.Equal(reward[first].ToString(), Shows(Panel + "rewardNum"));
		Assert.Contains(" " + target[first] + " ", Get<UILabel>(Panel + "missionInfo").text);
		// After quitting and restarting, the same ids return and the same first mission shows.
		Player.SendAll("OnApplicationQuit");

		Restart("main");
		Run(1.1f);
		Assert.Equal(ids, Data.dailyMissionIDs);
		Assert.Equal(first, Missions.currMission.id);
		Assert.Equal(target[first].ToString(), Shows(Panel + "totalNum"));
	}

	[Fact]
	public void ProgressIsCappedIndexPastThreeIsAllDoneBadSavedIdIsRolledAgain()
	{
		// Index 2 of "210" is mission 0, with target 200. 250 coins are shown capped at 200 with a
		// full bar, and its reward is credited.
		Play("210", 2);
		Data.dailyGetCoins = 250;
		Missions.CheckCurrDailyMission();
		Assert.Equal("200", Shows(Panel + "currentNum"));
		Assert.Equal(1f, Missions.progressBar.value);
		Assert.Equal(150, Data.coins);

		// Index 4, beyond the three missions, counts as all done, with none unfinished.
		Play("012", 4);
		Assert.True(Missions.bMissionCompleted);
		Assert.Equal(0, Missions.UnFinishedMissionNum());

		// 9 is outside 0–8, so the saved ids are drawn again and the first new id becomes the
		// current mission.
		Play("092");
		Assert.Matches("^[0-8]{3}$", Data.dailyMissionIDs);
		Assert.Equal(Data.dailyMissionIDs[0] - '0', Missions.currMission.id);
	}

	[Fact]
	public void CollectionShowsSuitsAndMonstersAndOffersSkillGuideOnClose()
	{
		Load("main");
		// "0:2/5:1" lights suits 0 and 5, and "1001,1003" lights monsters 0 and 2. Suit_mix is
		// preset as seen, so closing the screen offers Suit_getSkill.
		Data.suitData = "0:2/5:1";
		Data.spawnedMonsters = "1001,1003";
		PlayerPrefs.SetInt("TeachGuide_Suit_mix", 1);
		Data.pinglunRefused = 1;
		Player.Step();
		CollectionSuitManager suits = Get<CollectionSuitManager>("UIManagerForMainScene/collectionScreen/collectionSuitManager");
		Assert.True(suits.suitSprites[0].enabled && suits.suitSprites[5].enabled && !suits.suitSprites[1].enabled);
		Assert.Equal("2", Shows("UIManagerForMainScene/collectionScreen/collectionSuitManager/suitNums1"));
		GameObject[] monsters = Get<CollectionMonsterManager>("UIManagerForMainScene/collectionScreen/collectionMonsterManager").monsters;
		Assert.True(monsters[0].activeSelf && !monsters[1].activeSelf && monsters[2].activeSelf);
		GameObject screen = UIManagerForMainScene.Instance.collectionScreen.gameObject;
		screen.SetActive(true);
		// Adding suit 1 appends "/1:1" to suitData and lights its sprite.
		UIManagerForMainScene.Instance.collectionScreen.AddItem(gameManager.Instance._bdm._suitBaseData.GetSuitUnit(1));
		Assert.Equal("0:2/5:1/1:1", Data.suitData);
		Assert.True(suits.suitSprites[1].enabled);
		screen.SetActive(false);
		Run(0.1f);
		Assert.True(Clone("TeachGuide_Suit_getSkill").activeSelf);
	}
}
