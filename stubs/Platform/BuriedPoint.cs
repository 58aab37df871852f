// Stand-in for the analytics service ("buried points"): each point is written to the log. The
// purchase names and prices are the game's own, one for each IAPManager.IapType.
using UnityEngine;

public static class BuriedPoint
{
	public static string[] IAPList = { "", "Remove ads", "60 gems", "120 gems", "300 gems", "666 gems", "1388 gems",
		"3 walls", "2 pushes", "10 walls and 10 pushes", "1 RMB gift pack", "Peak gift pack", "20% off pack",
		"30% off pack", "40% off pack", "Key", "Key pack" };
	public static string[] IAPRMBList = { "0", "1", "6", "12", "30", "68", "128", "6", "6", "30", "1", "30", "12", "18", "30", "6", "30" };

	static void Point(string name) { Debug.Log("point: " + name); }

	public static void CollectIAPPoint(int iapType) { Point("IAP " + iapType); }
	public static void CollectIAP1Point(int iapType) { Point("IAP paid " + iapType); }
	public static void Collect1LibaoPoint() { Point("1 RMB pack"); }
	public static void Collect1Libao1Point() { Point("1 RMB pack paid"); }
	public static void CollectCWLibaoPoint() { Point("peak pack"); }
	public static void CollectCWLibao1Point() { Point("peak pack paid"); }
	public static void CollectUniquePayingUser() { Point("paying user"); }
	public static void CollectPoint_6libao() { Point("40% off pack paid"); }
	public static void CollectPoint_7libao() { Point("30% off pack paid"); }
	public static void CollectPoint_8libao() { Point("20% off pack paid"); }
	public static void CollectPoint_1keylibao() { Point("key paid"); }
	public static void CollectPoint_keylibao() { Point("key pack paid"); }
	public static void CollectDailyMissonClickPoint() { Point("daily mission opened"); }
	public static void CollectDailyMissonPoint(int missionId) { Point("daily mission done " + missionId); }
	public static void CollectPoint_onEnd() { Point("end"); }
	public static void CollectPoint_onPause() { Point("pause"); }
	public static void CollectPoint_onResume() { Point("resume"); }
}
