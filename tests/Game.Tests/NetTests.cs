/*
 * Tests the account panel (WWWConnect) and NetManager against the server started by Serve, or
 * against no server. Panel buttons are pressed through GUI.pressed to create accounts, log in and
 * run the panel's order test, while NetManager fetches switches, makes order ids and reports order
 * results. Console output goes into a StringWriter for the length of each test so server refusal
 * messages can be asserted, and Dispose restores the console. Connected steps frames until
 * switches have been fetched, for at most 30 frames.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class NetTests : TestGame
{
	/// <summary>
	/// Buffer for everything written to the console during a test; assertions search it for refusal
	/// text.
	/// </summary>
	StringWriter log = new StringWriter();
	/// <summary>
	/// Kept at construction so Dispose can put the real console back; without it later tests would
	/// write into this instance's buffer.
	/// </summary>
	TextWriter console = Console.Out;

	public NetTests()
	{
		Console.SetOut(log);
	}

	public override void Dispose()
	{
		// Restored before base.Dispose, so anything printed while the player resets or the server
		// stops reaches the real console.
		Console.SetOut(console);
		base.Dispose();
	}

	static void Press(string button)
	{
		GUI.pressed = button;
		// Two frames pass after setting the pressed button; the tests assert on the request's
		// result right after Press returns.
		Player.Step();
		Player.Step();
	}

	static NetManager Connected()
	{
		NetManager net = NetManager.Instance;
		// The loop ends at the first frame where HasGetSwitch is true, or after 30 frames.
		// HasGetSwitch turns true even with no server, as NoServerLeavesEverySwitchOff shows.
		for (int i = 0; i < 30 && !net.HasGetSwitch; i++) Player.Step();
		return net;
	}

	[Fact]
	public void PanelMakesAccountThenLogsIn()
	{
		Serve();
		new GameObject("net").AddComponent<WWWConnect>();
		// An empty name makes GenAccount create a new account, whose name must then start with
		// "user".
		WWWConnect.accountName = "";
		Press("GenAccount");
		Assert.StartsWith("user", WWWConnect.accountName);
		long sid = WWWConnect.sid;
		// Clearing sid proves UserLogin sets it again, and to the same value account creation
		// gave.
		WWWConnect.sid = 0;
		Press("UserLogin");
		Assert.NotEqual(0, sid);
		Assert.Equal(sid, WWWConnect.sid);
	}

	[Fact]
	public void PanelLoginIsRefusedWithoutAccountOrWithWrongPassword()
	{
		Serve();
		new GameObject("net").AddComponent<WWWConnect>();
		WWWConnect.accountName = WWWConnect.accountPsw = "";
		// A nonzero sid before a login with no account shows that a refused login resets it to 0.
		WWWConnect.sid = 1;
		Press("UserLogin");
		Assert.Equal(0, WWWConnect.sid);
		Press("GenAccount");
		// The account from GenAccount is valid, so only the password is spoiled; this refusal logs
		// the message checked below.
		WWWConnect.accountPsw = "wrong";
		Press("UserLogin");
		Assert.Equal(0, WWWConnect.sid);
		Assert.Contains("wrong user name or password", log.ToString());
	}

	[Fact]
	public void OrderIdIsMadeThenConfirmed()
	{
		Serve();
		new GameObject("net").AddComponent<WWWConnect>();
		Press("OrderTest");
		// One more frame before reading server.orders, which maps each order id to whether it was
		// confirmed.
		Player.Step();
		Assert.Single(server.orders);
		Assert.All(server.orders, o => Assert.True(o.Value, "panel order confirmed"));
		NetManager net = Connected();
		string orderId = null;
		// The callback stores the id. After one frame it has 20 characters and stays unconfirmed
		// on the server until OrderResult reports it.
		net.OrderId(IAPManager.IapType.DelAD_RMB1, "gift", "1", 20, id => orderId = id);
		Player.Step();
		Assert.Equal(20, orderId.Length);
		Assert.False(server.orders[orderId]);
		net.OrderResult(orderId);
		Player.Step();
		Assert.True(server.orders[orderId]);
	}

	[Fact]
	public void UnknownOrderIsRefused()
	{
		Serve();
		// The server never issued this id, so it refuses it and the refusal goes to the console
		// captured in log.
		Connected().OrderResult("no-such-order");
		Player.Step();
		Assert.Contains("refused: unknown order no-such-order", log.ToString());
	}

	[Fact]
	public void SwitchesReachSwitchStateAndEndGetSwitchEvent()
	{
		// Only these two switches are on; CashActivity stays off to show that an unlisted switch
		// reads false.
		Serve(NetSevSwitchType.SlotStage, NetSevSwitchType.FirtCharge);
		int ended = 0;
		// Subscribed before Connected, so the one raise during connection is counted.
		NetManager.Instance.EndGetSwitchEvent += () => ended++;
		NetManager net = Connected();
		Assert.True(net.NetConnected);
		Assert.Equal(1, ended);
		Assert.True(net.SwitchState(NetSevSwitchType.SlotStage));
		Assert.True(net.SwitchState(NetSevSwitchType.FirtCharge));
		Assert.False(net.SwitchState(NetSevSwitchType.CashActivity));
		// A connection also leaves a non-empty user name saved under net_userName.
		Assert.NotEqual("", PlayerPrefs.GetString("net_userName"));
	}

	[Fact]
	public void NoServerLeavesEverySwitchOff()
	{
		// Without Serve nothing listens on the url's port, yet HasGetSwitch still turns true and
		// every switch reads false.
		NetManager net = Connected();
		Assert.True(net.HasGetSwitch);
		Assert.False(net.NetConnected);
		foreach (NetSevSwitchType type in Enum.GetValues(typeof(NetSevSwitchType)))
			Assert.False(net.SwitchState(type));
	}
}
