using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs a scene of the game as the host does, on fresh save data, with the server stand-in when
/// a test asks for it (the switches named are on) and no server otherwise.
/// </summary>
public class TestGame : IDisposable
{
	public GameServer server;

	public TestGame()
	{
		Player.Reset();
		Player.rethrow = true;
		Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		WWWConnect.url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		typeof(IAPManager).GetField("me", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		PlatformInterface.getInstance().answerPaidForTest = false;
		PlatformInterface.getInstance().openPaidOrdersForTest.Clear();
	}

	public void Serve(params NetSevSwitchType[] on)
	{
		server = GameServer.Start(new Uri(WWWConnect.url).Port, on);
	}

	/// <summary>
	/// Builds and wakes the scene; set up data before the first Step, which runs Start.
	/// </summary>
	public static void Load(string scene)
	{
		Scenes.Load(scene);
	}

	/// <summary>
	/// Leaves the scene and the data in memory, as quitting the game does; PlayerPrefs stay.
	/// </summary>
	public static void Restart(string scene)
	{
		Player.Reset();
		Scenes.Load(scene);
	}

	public static DataManager Data { get { return SaveDataManager.Instance._dataManager; } }

	public static GameObject Find(string path) { return Program.Find(path); }

	public static T Get<T>(string path) where T : Component { return Find(path).GetComponent<T>(); }

	/// <summary>
	/// The number a digit display shows.
	/// </summary>
	public static string Shows(string path) { return Program.Digits(Find(path)); }

	public static string EasyTip { get { return Get<UILabel>("Tooltip/easytip/label").text; } }

	public static void Run(float seconds) { Player.Run(seconds); }

	public virtual void Dispose()
	{
		Player.Reset();
		Player.rethrow = false;
		server?.Stop();
	}
}
