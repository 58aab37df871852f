// Stands in for the game's server, which is not on these machines: a console program answering
// the JSON protocol of src/*Request.cs (HTTP POST, any path) on 127.0.0.1 only, keeping accounts
// and orders in memory.
//   dotnet run --project stubs/GameServer -- --port 28080 --on SlotStage,CashActivity
// --port: the port (28080 if not given). --on: the NetSevSwitchType names (or numbers) of the
// switches that are on, split by commas; every other switch is off.
// Commands: 4 new account; 1 login (name and password must match an account); 100 new order id
// of orderLen characters; 101 confirms a known order id; 104 switch state (0 on, 1 off);
// 102 answers; anything else, like a wrong login or an unknown order, is refused in message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LitJson;

public class GameServer
{
	readonly HttpListener listener = new HttpListener();
	readonly HashSet<NetSevSwitchType> switchesOn;
	readonly Dictionary<string, GenCounterResponse> accounts = new Dictionary<string, GenCounterResponse>();
	/// <summary>Order id -> confirmed.</summary>
	public readonly Dictionary<string, bool> orders = new Dictionary<string, bool>();
	long lastId = 3144603493810176000L;

	public static void Main(string[] args)
	{
		int port = 28080;
		List<NetSevSwitchType> on = new List<NetSevSwitchType>();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port")
				port = int.Parse(args[i + 1]);
			else if (args[i] == "--on")
				on.AddRange(args[i + 1].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => Enum.Parse<NetSevSwitchType>(s.Trim(), true)));
			else
				throw new ArgumentException("unknown switch " + args[i]);
		}
		Start(port, on.ToArray());
		Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/, switches on: " + string.Join(",", on));
		Task.Delay(-1).Wait();
	}

	/// <summary>Starts a server on 127.0.0.1:port with the given switches on (tests call it in-process).</summary>
	public static GameServer Start(int port, params NetSevSwitchType[] on)
	{
		JsonMapper.RegisterImporter<int, long>(value => value);
		GameServer server = new GameServer(on);
		server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.listener.Start();
		Task.Run(server.Serve);
		return server;
	}

	GameServer(NetSevSwitchType[] on)
	{
		switchesOn = new HashSet<NetSevSwitchType>(on);
	}

	public void Stop()
	{
		listener.Close();
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			string text;
			try
			{
				text = Answer(body);
			}
			catch (Exception e)
			{
				text = new CommBean { message = "bad request: " + e.Message }.toJson();
			}
			byte[] answer = Encoding.UTF8.GetBytes(text);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}

	string Answer(string body)
	{
		int command = (int)JsonMapper.ToObject(body)["command"];
		switch (command)
		{
			case ProtocolDefine.P4_GenCounter:
				GenCounterResponse account = new GenCounterResponse();
				account.uid = ++lastId;
				account.sid = ++lastId;
				account.userName = "user" + account.uid;
				account.passwd = Guid.NewGuid().ToString("N").Substring(0, 8);
				account.nickName = "player" + account.uid % 10000;
				account.servertime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				accounts[account.userName] = account;
				return account.toJson();
			case ProtocolDefine.P1_UserLogin:
				UserLoginRequest login = CommBean.fromJson<UserLoginRequest>(body);
				GenCounterResponse known;
				if (login.userName == null || !accounts.TryGetValue(login.userName, out known) || known.passwd != login.passwd)
					return new UserLoginResponse { message = "wrong user name or password" }.toJson();
				return new UserLoginResponse { sid = known.sid, uid = known.uid }.toJson();
			case ProtocolDefine.P100_OrderId:
				OrderIdRequest order = CommBean.fromJson<OrderIdRequest>(body);
				if (order.orderLen < 1 || order.orderLen > 64)
					return new OrderIdResponse { message = "bad orderLen " + order.orderLen }.toJson();
				string id;
				do
					id = (Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N")).Substring(0, order.orderLen);
				while (orders.ContainsKey(id));
				orders[id] = false;
				return new OrderIdResponse { orderId = id }.toJson();
			case ProtocolDefine.P101_OrderResult:
				OrderResultRequest result = CommBean.fromJson<OrderResultRequest>(body);
				if (result.orderId == null || !orders.ContainsKey(result.orderId))
					return new OrderResultResponse { message = "unknown order " + result.orderId }.toJson();
				orders[result.orderId] = true;
				return new OrderResultResponse().toJson();
			case ProtocolDefine.P104_ServerSwitch:
				ServerSwitchRequest ask = CommBean.fromJson<ServerSwitchRequest>(body);
				return new ServerSwitchResponse { switchType = ask.switchType, state = switchesOn.Contains((NetSevSwitchType)ask.switchType) ? 0 : 1 }.toJson();
			case ProtocolDefine.P102_SpinResult:
				return new SpinResultResponse().toJson();
			default:
				return new CommBean { message = "unknown command " + command }.toJson();
		}
	}
}
