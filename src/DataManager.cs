/*
 * Keeps the player's progress in public fields and stores it in PlayerPrefs by reflection. Each
 * static group lists field names. Save writes each named field as an invariant-culture string
 * under its own name, joining arrays with commas, and Load parses every stored key back into the
 * field's type. Load also compares lastDay with today; on a new day it sets the daily group back
 * to a fresh instance's values and saves that group at once.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's save data. Each Save… method writes its group of fields to PlayerPrefs under the
/// field names, and Load reads every group back. On the first load of a new day the daily fields
/// go back to the values a new player starts with.
/// </summary>
public class DataManager
{
	public long coins = 100;
	public long gems = 10;
	public int[] level = { 1, 1, 1 };
	public int[] exp = { 0, 0, 0 };
	public int[] poolCoins = { 100, 100, 100 };
	public int freeLaba;
	public int jackpotPoint_3rd;
	public int slotPlayCount;
	public int skill1Num;
	public int skill2Num;
	public int key2Num;
	public int[] chestNum = new int[Enum.GetValues(typeof(EItemSpVaule)).Length];
	public float[] heroSkill = { 0, 0, 0 };
	public float[] HeroSkillValueMax = { 100, 100, 100 };
	public int[] ownSkill = { 0, 0, 0 };
	public int[] Hero0Suit = { 0 };
	public int[] Hero1Suit = { 0 };
	public string suitData = "";
	public string spawnedMonsters = "";
	public int[] gift4FstNoCoin = { 0, 0, 0 };
	/// <summary>
	/// Starts from the clock when the object is built, so a new save counts its coin refill from
	/// now; SaveUserInfo stamps it again.
	/// </summary>
	public long lastCoinTick = DateTime.Now.Ticks;
	public bool showCash;
	public bool isFirstDailyCharge = true;
	public int ADCanceled;
	public int pinglunFinished;
	public int pinglunRefused;

	public int music = 1;
	public int sound = 1;
	public int[] stageLockInfos = { 1, 0, 1 };
	public int signedConuter;
	public int dailySigned;
	public int totalSignedReward;
	public int Libao1Get;

	// daily
	public string lastDay = "";
	/// <summary>
	/// Load sets every field in dailyGroup back to its initial value on the first load of a day, so
	/// dailyBuyKeyCnt_key returns to 5 and dailyBuyKeyCnt_keyGift to 1.
	/// </summary>
	public int dailyGetCoins;
	public int dailyLabaNum;
	public int dailyGetGems;
	public int dailyLevelUp;
	public int dailyGetEggs;
	public int dailyKillMonsterNum;
	public int dailyGetBaoXiangNum;
	public int dailyGetComboNum;
	public int dailyOpenBaoXiangNum;
	public string dailyMissionIDs = "";
	public string dailyMissionNeedNum = "";
	public int dailyMissionCurrIdx;
	public int dailyPinglunFinished;
	public int dailyADRewardNum_shop;
	public int dailyBuyKeyCnt_key = 5;
	public int dailyBuyKeyCnt_keyGift = 1;

	// not saved
	public int[] coinLimitToStage = { 0, 500, 0 };
	public int coinRecoverNum;
	public int coinRecoverLimit;
	public int coinRecoverTimer;
	public bool bFirstEnterStartScene = true;
	public bool newDay;
	public HeroType curChooseHero;
	public string gotoSceneName = "";
	public int LastSceneIndex;

	static readonly string[] musicGroup = { "music", "sound" };
	static readonly string[] stageLockGroup = { "stageLockInfos" };
	/// <summary>
	/// dailySigned is in both this group and dailyGroup, so both saves write it and a new day
	/// zeroes it.
	/// </summary>
	static readonly string[] signGroup = { "signedConuter", "dailySigned", "totalSignedReward" };
	static readonly string[] libaoGroup = { "Libao1Get" };
	static readonly string[] userGroup = { "coins", "gems", "level", "exp", "poolCoins", "freeLaba", "jackpotPoint_3rd",
		"slotPlayCount", "skill1Num", "skill2Num", "key2Num", "chestNum", "heroSkill", "ownSkill", "Hero0Suit", "Hero1Suit",
		"suitData", "spawnedMonsters", "gift4FstNoCoin", "lastCoinTick", "showCash", "isFirstDailyCharge", "ADCanceled",
		"pinglunFinished", "pinglunRefused" };
	static readonly string[] dailyGroup = { "lastDay", "dailySigned", "dailyGetCoins", "dailyLabaNum", "dailyGetGems", "dailyLevelUp",
		"dailyGetEggs", "dailyKillMonsterNum", "dailyGetBaoXiangNum", "dailyGetComboNum", "dailyOpenBaoXiangNum",
		"dailyMissionIDs", "dailyMissionNeedNum", "dailyMissionCurrIdx", "dailyPinglunFinished", "dailyADRewardNum_shop",
		"dailyBuyKeyCnt_key", "dailyBuyKeyCnt_keyGift" };
	/// <summary>
	/// ClearDailyData_mission zeroes only these counters; the mission id, need and index fields
	/// keep their values.
	/// </summary>
	static readonly string[] missionCounters = { "dailyGetCoins", "dailyLabaNum", "dailyGetGems", "dailyLevelUp", "dailyGetEggs",
		"dailyKillMonsterNum", "dailyGetBaoXiangNum", "dailyGetComboNum", "dailyOpenBaoXiangNum" };

	/// <summary>
	/// Reads every saved group; a new day (or a new player) starts the daily fields afresh.
	/// </summary>
	public void Load()
	{
		// A key missing from PlayerPrefs leaves its field at the initial value, and a loaded array
		// has as many elements as were saved. Each name must match a public field of this class
		// exactly, because GetField looks the field up by that name.
		foreach (string[] group in new[] { musicGroup, stageLockGroup, signGroup, libaoGroup, userGroup, dailyGroup })
			foreach (string name in group)
				if (PlayerPrefs.HasKey(name))
					GetType().GetField(name).SetValue(this, Parse(PlayerPrefs.GetString(name), GetType().GetField(name).FieldType));

		string today = DateTime.Now.ToString("yyyyMMdd");
		// lastDay holds an eight-digit year-month-day string; on the first run it is empty, so the
		// first run always counts as a new day.
		newDay = lastDay != today;
		if (newDay)
		{
			Reset(dailyGroup);
			lastDay = today;
			// Saving at once records today in lastDay, so a second Load on the same day does not
			// reset the counters again.
			Save(dailyGroup);
		}
	}

	void Reset(string[] names)
	{
		// A new instance holds every field's initial value, so copying from it restores the
		// starting state without listing the defaults a second time.
		DataManager start = new DataManager();
		foreach (string name in names)
			GetType().GetField(name).SetValue(this, GetType().GetField(name).GetValue(start));
	}

	void Save(string[] names)
	{
		foreach (string name in names)
		{
			object value = GetType().GetField(name).GetValue(this);
			// For example, level {1, 2, 3} is written as "1,2,3", and an empty array is written as
			// an empty string.
			string text = value is Array a ? string.Join(",", Array.ConvertAll(ToObjects(a), Format)) : Format(value);
			PlayerPrefs.SetString(name, text);
		}
	}

	static object[] ToObjects(Array a)
	{
		object[] items = new object[a.Length];
		a.CopyTo(items, 0);
		return items;
	}

	static string Format(object value)
	{
		// The invariant culture writes a float such as 12.5 as "12.5", so a decimal comma never
		// clashes with the comma between array elements.
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	static object Parse(string text, Type type)
	{
		if (type.IsArray)
		{
			// An empty string becomes a zero-length array, not a single empty element that could
			// not be converted.
			string[] parts = text.Length == 0 ? new string[0] : text.Split(',');
			Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
			for (int i = 0; i < parts.Length; i++)
				array.SetValue(Parse(parts[i], type.GetElementType()), i);
			return array;
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	public void SaveMusicData() { Save(musicGroup); }
	public void SaveStageLockData() { Save(stageLockGroup); }
	public void SaveSignData() { Save(signGroup); }
	public void Save1LibaoData() { Save(libaoGroup); }

	/// <summary>
	/// Also stamps lastCoinTick: the offline coin refill counts from the last save.
	/// </summary>
	public void SaveUserInfo()
	{
		lastCoinTick = DateTime.Now.Ticks;
		Save(userGroup);
		// The daily group is saved along with the user data, so this call also writes lastDay and
		// the daily counters.
		Save(dailyGroup);
	}

	public void SaveAllData()
	{
		SaveMusicData();
		SaveStageLockData();
		SaveSignData();
		Save1LibaoData();
		SaveUserInfo();
	}

	/// <summary>
	/// The daily mission counters start from zero again for the next mission.
	/// </summary>
	public void ClearDailyData_mission()
	{
		// Only the values in memory change here; they reach PlayerPrefs with the next
		// SaveUserInfo.
		Reset(missionCounters);
	}

	public void setGotoSceneName(string sceneName)
	{
		gotoSceneName = sceneName;
		LastSceneIndex = sceneName == sceneType.slots.ToString() ? 2 : 1;
	}

	public void SetMonsterSpawned(MonsterType type)
	{
		if (!IsMonsterSpawned(type))
			spawnedMonsters += (spawnedMonsters.Length == 0 ? "" : ",") + (int)type;
	}

	public bool IsMonsterSpawned(MonsterType type)
	{
		// Whole items are compared, so an id never matches part of another id; an empty list
		// splits into one empty item, which matches no id.
		return Array.IndexOf(spawnedMonsters.Split(','), ((int)type).ToString()) >= 0;
	}

	public void setOwnSkill(int hero, int own) { ownSkill[hero] = own; }
	/// <summary>
	/// A delta may be negative and is added with no bound; the int delta widens to the long total.
	/// </summary>
	public void UpdateCoinNum(int delta) { coins += delta; }
	public void UpdateGemsNum(int delta) { gems += delta; }
	public void updateSkill1Num(int delta) { skill1Num += delta; }
	public void updateSkill2Num(int delta) { skill2Num += delta; }
	public void updateKey2Num(int delta) { key2Num += delta; }
	public void updateChestNum(EItemSpVaule chest, int delta) { chestNum[(int)chest] += delta; }
	public void UpdateTodayLaBaNum() { dailyLabaNum++; }
	public void UpdataDailyADRewardNum_shop(int n) { dailyADRewardNum_shop += n; }
}
