/*
 * Tests persistence through PlayerPrefs. A start-scene session's sign-in, coins and music setting
 * survive a quit and a new start, and DataManager.Load resets only the daily fields when the saved
 * lastDay is not today.
 */
using System;
using UnityEngine;
using Xunit;

public class SaveDataTests : TestGame
{
	[Fact]
	public void SignAndMusicSurviveQuitAndNewStart()
	{
		Load("start");
		Player.Step();
		Data.coins = 321;
		Get<Sign>("UIManagerForStartScene/sign").OnSignButtonClicked();
		Get<UIToggle>("UIManagerForStartScene/SoundSetting/music").value = false;
		Get<SoundSetting>("UIManagerForStartScene/SoundSetting").OnMusicValueChanged();
		// OnApplicationQuit writes the data; Restart clears memory but keeps PlayerPrefs.
		Player.SendAll("OnApplicationQuit");

		Restart("start");
		Player.Step();
		Assert.Equal(1, Data.signedConuter);
		Assert.Equal(1, Data.dailySigned);
		Assert.Equal(0, Data.music);
		// Coins read back as 421: the 321 set before quitting plus what the sign-in added.
		Assert.Equal(421, Data.coins);
		// Music stays off, so nothing plays after the new start.
		Assert.Equal("", SoundManager.Instance.musicPlaying);
	}

	[Fact]
	public void NewDayResetsDailyFieldsAndKeepsTheRest()
	{
		DataManager dm = new DataManager();
		dm.Load();
		dm.dailySigned = 1;
		dm.signedConuter = 4;
		dm.dailyGetCoins = 30;
		dm.dailyMissionIDs = "123";
		dm.dailyMissionNeedNum = "012";
		dm.dailyMissionCurrIdx = 2;
		dm.level[0] = 7;
		dm.SaveAllData();

		// A second DataManager on the same day reports newDay false and keeps the daily fields.
		DataManager sameDay = new DataManager();
		sameDay.Load();
		Assert.False(sameDay.newDay);
		Assert.Equal("123", sameDay.dailyMissionIDs);
		Assert.Equal(30, sameDay.dailyGetCoins);

		// Moving lastDay back one day, in yyyyMMdd form, makes the next Load see a new day.
		PlayerPrefs.SetString("lastDay", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
		DataManager nextDay = new DataManager();
		nextDay.Load();
		Assert.True(nextDay.newDay);
		Assert.Equal(0, nextDay.dailySigned);
		Assert.Equal(0, nextDay.dailyGetCoins);
		Assert.Equal("", nextDay.dailyMissionIDs);
		Assert.Equal("", nextDay.dailyMissionNeedNum);
		Assert.Equal(0, nextDay.dailyMissionCurrIdx);
		// The sign count and the levels are not daily, so they keep their values.
		Assert.Equal(4, nextDay.signedConuter);
		Assert.Equal(7, nextDay.level[0]);
	}
}
