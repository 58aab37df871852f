using UnityEngine;

/// <summary>
/// The one receiver of the phone platform's answers, kept across scenes. An answer arrives as a
/// message with one string, its fields split by '|', and is handed on to IAPManager.
/// </summary>
public class unityPlatformMessageHandle : MonoBehaviour
{
	static unityPlatformMessageHandle inst;
	public static unityPlatformMessageHandle Instance { get { return inst; } }

	public static void InitSelf()
	{
		if (inst != null)
			return;
		inst = new GameObject("unityPlatformMessageHandle").AddComponent<unityPlatformMessageHandle>();
		DontDestroyOnLoad(inst.gameObject);
	}

	/// <summary>
	/// "result|iapType|orderId|payType|checkOrder": result and checkOrder are 1 or 0.
	/// </summary>
	public void BuyIapResult(string msg)
	{
		string[] f = msg.Split('|');
		IAPManager.Instance.BuyIapResult(f[0] == "1", int.Parse(f[1]), f[2], int.Parse(f[3]), f.Length > 4 && f[4] == "1");
	}

	/// <summary>
	/// "result|state".
	/// </summary>
	public void RestorePurchaseResult(string msg)
	{
		string[] f = msg.Split('|');
		IAPManager.Instance.RestorePurchaseResult(f[0] == "1", f[1]);
	}
}
