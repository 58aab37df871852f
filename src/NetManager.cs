using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;

/// <summary>
/// The game's link to its server at WWWConnect.url, made on first use and kept across scenes.
/// At start it gets an account (a new one the first time, kept in PlayerPrefs; a login with the
/// kept one later), sets NetConnected, then asks for every NetSevSwitchType. The switch fetch
/// always ends with HasGetSwitch set and EndGetSwitchEvent raised, so the scenes go on; without
/// a server NetConnected stays false and every switch reads off.
/// </summary>
public class NetManager : MonoBehaviour
{
	private const string KeyUserName = "net_userName";
	private const string KeyPasswd = "net_passwd";

	private static NetManager instance;

	public static NetManager Instance
	{
		get
		{
			// A destroyed instance compares equal to null and is made again.
			if (instance == null)
			{
				GameObject go = new GameObject("NetManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<NetManager>();
			}
			return instance;
		}
	}

	public bool NetConnected;
	public bool HasGetSwitch;
	public event Action EndGetSwitchEvent;

	private long sid;
	private long uid;
	// switch -> state from the server: 0 on, 1 off
	private Dictionary<NetSevSwitchType, int> switchStates = new Dictionary<NetSevSwitchType, int>();

	void Awake()
	{
		// sids and uids are longs; small numbers arrive as ints.
		JsonMapper.RegisterImporter<int, long>(delegate(int value)
		{
			return value;
		});
	}

	void Start()
	{
		StartCoroutine(Connect());
	}

	IEnumerator Connect()
	{
		if (PlayerPrefs.HasKey(KeyUserName))
		{
			UserLoginRequest req = new UserLoginRequest();
			req.userName = PlayerPrefs.GetString(KeyUserName);
			req.passwd = PlayerPrefs.GetString(KeyPasswd);
			req.otherName = req.userName;
			req.version = "1.0.0";
			req.channel = "0";
			req.device = "android";
			yield return StartCoroutine(Post<UserLoginResponse>(req, res => SetAccount(res.sid, res.uid)));
		}
		// The first run, or a kept account the server no longer knows: get a new one.
		if (!NetConnected)
		{
			GenCounterRequest req = new GenCounterRequest();
			req.version = "1.0.0";
			req.channel = "0";
			req.device = "android";
			yield return StartCoroutine(Post<GenCounterResponse>(req, res =>
			{
				PlayerPrefs.SetString(KeyUserName, res.userName);
				PlayerPrefs.SetString(KeyPasswd, res.passwd);
				SetAccount(res.sid, res.uid);
			}));
		}
		if (NetConnected)
		{
			foreach (NetSevSwitchType type in Enum.GetValues(typeof(NetSevSwitchType)))
			{
				ServerSwitchRequest req = new ServerSwitchRequest();
				req.sid = sid;
				req.uid = uid;
				req.channel = "0";
				req.switchType = (int)type;
				yield return StartCoroutine(Post<ServerSwitchResponse>(req, res => switchStates[type] = res.state));
			}
		}
		HasGetSwitch = true;
		if (EndGetSwitchEvent != null)
		{
			EndGetSwitchEvent();
		}
	}

	private void SetAccount(long sid, long uid)
	{
		this.sid = sid;
		this.uid = uid;
		NetConnected = true;
	}

	/// <summary>True when the server reported the switch on (state 0).</summary>
	public bool SwitchState(NetSevSwitchType type)
	{
		int state;
		return switchStates.TryGetValue(type, out state) && state == 0;
	}

	/// <summary>Asks the server for an order id; calls back with "0" (the offline order) when it gives none.</summary>
	public void OrderId(IAPManager.IapType type, string iapName, string rmb, int orderLen, Action<string> callback)
	{
		OrderIdRequest req = new OrderIdRequest();
		req.sid = sid;
		req.uid = uid;
		req.channel = "0";
		req.iapId = ((int)type).ToString();
		req.iapName = iapName;
		req.rmb = rmb;
		req.orderLen = orderLen;
		req.other = string.Empty;
		StartCoroutine(Post<OrderIdResponse>(req, res => callback(res.orderId), () => callback("0")));
	}

	/// <summary>Reports a paid order to the server.</summary>
	public void OrderResult(string orderId)
	{
		if (!NetConnected)
		{
			return;
		}
		OrderResultRequest req = new OrderResultRequest();
		req.sid = sid;
		req.uid = uid;
		req.orderId = orderId;
		StartCoroutine(Post<OrderResultResponse>(req, null));
	}

	// Posts a request bean and hands the parsed answer to done; a failed request or an answer the
	// server refused (message set) goes to failed instead.
	IEnumerator Post<T>(CommBean req, Action<T> done, Action failed = null) where T : CommBean
	{
		WWW www = new WWW(WWWConnect.url, Encoding.UTF8.GetBytes(req.toJson()));
		yield return www;
		T res = null;
		if (www.error != null)
		{
			Debug.Log("NetManager fail to request..." + www.error);
		}
		else
		{
			Debug.Log("NetManager response=" + www.text);
			try
			{
				res = CommBean.fromJson<T>(www.text);
			}
			catch (JsonException e)
			{
				Debug.LogWarning("NetManager bad response: " + e.Message);
			}
			if (res != null && res.message != null)
			{
				Debug.LogWarning("NetManager refused: " + res.message);
				res = null;
			}
		}
		if (res != null && done != null)
		{
			done(res);
		}
		else if (res == null && failed != null)
		{
			failed();
		}
	}
}
