// The host example: does Unity's part for one scene of the game. It builds the scene, runs its
// frames and takes typed commands, one a line (type "help").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Main dispatches each typed line through Run by its first word; a missing argument or bad value
/// surfaces as an exception, which Main prints before it reads the next line.
/// </summary>
public static class Program
{
	/// <summary>
	/// Run's switch must have a case for every command word listed here; a word with no case falls
	/// to Run's default and is reported as unknown.
	/// </summary>
	const string Help = @"commands:
  call <path> <Component> <Method> [args]   call a public method (a wired button or toggle); args: numbers, words, enum names, object paths
  toggle <path> <value>                     set a UIToggle's value (call its wired method after)
  swipe <path> <child>                      centre the UICenterOnChild at path on a child
  press|release|click <path>                through the object's UIEventListener
  gui <text>                                press the IMGUI button with that text
  on|off <path>                             switch an object on or off
  trigger|collide <area> <object>           deliver a trigger or collision to the area
  wait <seconds>                            run frames for that many seconds of game time
  load                                      load the scene the game asked for
  app pause|resume|focus|unfocus|quit       send an application event
  show <path>                               print an object's state
  tree [path]                               list objects
  data [field ...]                          print the saved data
  table <name>                              load a config table (tbl_sign, tbl_lvup, ...) and print its rows
  help, exit";

	public static void Main(string[] args)
	{
		// With no argument the start scene is used; a name missing from Scenes.Names prints the
		// usage line and returns before any connection is made.
		string scene = args.Length > 0 ? args[0] : "start";
		if (Array.IndexOf(Scenes.Names, scene) < 0)
		{
			Console.WriteLine("usage: dotnet run --project examples/Host -- <" + string.Join("|", Scenes.Names) + ">");
			return;
		}
		// The server is always one on this machine: GAME_SERVER_URL, else the stand-in's default port.
		WWWConnect.url = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:28080/";
		// The switch fetch must finish before the first scene is built, so Connect comes before
		// Scenes.Load.
		Connect();
		Scenes.Load(scene);
		// The game takes one step right after loading, as after every command below, so the scene
		// has moved on before the first prompt.
		Player.Step();
		Console.WriteLine("scene " + scene + " started; type help");
		string line;
		// End of input (null) leaves the loop just as exit does, so OnApplicationQuit is still
		// sent.
		while ((line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so "wait   2" gives two words and a line of only spaces
			// is skipped.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "exit")
				break;
			// When Run throws, the Player.Step after it is skipped, so a failed command does not
			// advance the game.
			try
			{
				Run(words);
				Player.Step();
			}
			catch (Exception e)
			{
				// Methods called through reflection (Call, Table) wrap what they throw in
				// TargetInvocationException; unwrapping shows the game's own message.
				Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}
		// A phone tells the game it is closed.
		Player.SendAll("OnApplicationQuit");
	}

	/// <summary>
	/// What the game's first scene does on a phone before the start page: it makes the server link
	/// and waits until the switches are in (the fetch ends also with no server).
	/// </summary>
	public static void Connect()
	{
		// The loop has no limit of its own and runs only as long as HasGetSwitch stays false.
		while (!NetManager.Instance.HasGetSwitch)
			Player.Step();
	}

	static void Run(string[] w)
	{
		// Arguments are read as w[1], w[2]... without checks; a missing one throws
		// IndexOutOfRangeException, which Main prints as an error.
		switch (w[0])
		{
			case "help": Console.WriteLine(Help); break;
			// Every word after the method name becomes an argument, converted to its parameter's
			// type by Convert.
			case "call": Call(Find(w[1]), w[2], w[3], w.Skip(4).ToArray()); break;
			case "toggle": Component<UIToggle>(w[1]).value = bool.Parse(w[2]); break;
			case "swipe": Swipe(Component<UICenterOnChild>(w[1]), w[2]); break;
			// With no onPress delegate set, the null-conditional call does nothing and no error is
			// shown.
			case "press": UIEventListener.Get(Find(w[1])).onPress?.Invoke(Find(w[1]), true); break;
			case "release": UIEventListener.Get(Find(w[1])).onPress?.Invoke(Find(w[1]), false); break;
			case "click": UIEventListener.Get(Find(w[1])).onClick?.Invoke(Find(w[1])); break;
			// The remaining words are joined with single spaces, so runs of spaces in the typed
			// text collapse to one.
			case "gui": GUI.pressed = string.Join(" ", w.Skip(1)); break;
			case "on": Find(w[1]).SetActive(true); break;
			case "off": Find(w[1]).SetActive(false); break;
			case "trigger": Player.Send(Find(w[1]), "OnTriggerEnter", Find(w[2]).GetComponent<Collider>()); break;
			case "collide": Player.Send(Find(w[1]), "OnCollisionEnter", new Collision(Find(w[2]))); break;
			case "wait": Player.Run(float.Parse(w[1])); break;
			case "load": LoadRequested(); break;
			case "app": App(w[1]); break;
			case "show": Show(Find(w[1])); break;
			// Without a path, the listing starts at every root in Player.roots with no indent.
			case "tree": Tree(w.Length > 1 ? new[] { Find(w[1]).transform } : Player.roots.Select(g => g.transform), ""); break;
			case "data": Data(w.Skip(1).ToArray()); break;
			case "table": Table(w[1]); break;
			default: throw new ArgumentException("unknown command " + w[0] + " (type help)");
		}
	}

	/// <summary>
	/// A root object's name, then child names split by '/'.
	/// </summary>
	public static GameObject Find(string path)
	{
		// At most two parts: "UI/a/b" gives the root name "UI" and "a/b", which Transform.Find
		// follows as a nested path; the first root with a matching name wins.
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject root = Player.roots.FirstOrDefault(g => g.name == parts[0]);
		// A missing root and a missing child both end in the same "no object" error.
		Transform t = root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
		if (t == null)
			throw new ArgumentException("no object " + path);
		return t.gameObject;
	}

	static T Component<T>(string path) where T : Component
	{
		T c = Find(path).GetComponent<T>();
		if (c == null)
			throw new ArgumentException(path + " has no " + typeof(T).Name);
		return c;
	}

	/// <summary>
	/// A player can only drag to a page that shows.
	/// </summary>
	static void Swipe(UICenterOnChild centre, string child)
	{
		// Only the page's own active flag is checked, not whether a parent hides it.
		Transform page = centre.transform.Find(child);
		if (page == null || !page.gameObject.activeSelf)
			throw new ArgumentException("no page " + child + " shows");
		centre.CenterOn(page);
	}

	/// <summary>
	/// Only the platform answers through unityPlatformMessageHandle.
	/// </summary>
	static void Call(GameObject go, string component, string method, string[] args)
	{
		if (component == nameof(unityPlatformMessageHandle))
			throw new ArgumentException("only the platform calls " + component);
		// The candidates are filtered to components on go itself and matched by simple type name;
		// the first match is used.
		Component c = go.GetComponentsInChildren<Component>().FirstOrDefault(x => x.gameObject == go && x.GetType().Name == component);
		if (c == null)
			throw new ArgumentException(go.name + " has no " + component);
		// This takes the first public method (inherited ones included) with that name and at least
		// as many parameters as words given. Missing trailing parameters take their DefaultValue:
		// for Foo(int a, bool b = true), "call X C Foo 5" passes {5, true}. A missing parameter
		// with no default gets DBNull.Value, and Invoke then throws.
		MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= args.Length);
		if (m == null)
			throw new ArgumentException(component + " has no public method " + method);
		object[] values = m.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
		object result = m.Invoke(c, values);
		// A void method returns null from Invoke, so nothing is printed for it.
		if (result != null)
			Console.WriteLine("=> " + result);
	}

	static object Convert(string text, Type type)
	{
		// Enum names must match exactly (Enum.Parse is case-sensitive here).
		if (type.IsEnum)
			return Enum.Parse(type, text);
		if (type == typeof(GameObject))
			return Find(text);
		// A component parameter is the first component of that type on the object at the path, or
		// null when it has none.
		if (typeof(Component).IsAssignableFrom(type))
			return Find(text).GetComponent(type);
		// The invariant culture makes "1.5" read as one and a half whatever the machine's locale.
		return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// What the "loading" scene does: it loads the scene the save data names.
	/// </summary>
	static void LoadRequested()
	{
		string scene = Player.requestedScene;
		if (scene == null)
			throw new ArgumentException("no scene was asked for");
		// The "loading" scene is never built itself; its target comes from the save data's
		// gotoSceneName.
		if (scene == "loading")
			scene = SaveDataManager.Instance._dataManager.gotoSceneName;
		Scenes.Load(scene);
		Console.WriteLine("scene " + scene + " started");
	}

	static void App(string what)
	{
		switch (what)
		{
			// Pause and focus take a bool; quit is sent with no argument.
			case "pause": Player.SendAll("OnApplicationPause", true); break;
			case "resume": Player.SendAll("OnApplicationPause", false); break;
			case "focus": Player.SendAll("OnApplicationFocus", true); break;
			case "unfocus": Player.SendAll("OnApplicationFocus", false); break;
			case "quit": Player.SendAll("OnApplicationQuit"); break;
			default: throw new ArgumentException("app pause|resume|focus|unfocus|quit");
		}
	}

	/// <summary>
	/// The number a digit display shows (CommonMethods.DspNumNGUI), or null.
	/// </summary>
	public static string Digits(GameObject go)
	{
		string text = "";
		// Reads digit0, digit1, ... in order and stops at the first missing or switched-off one,
		// dropping the 4-character "num_" prefix. DspNumNGUI switches off the digits it no longer
		// needs, so 7 drawn after 123 leaves digit1 off and this returns "7"; a negative number
		// reads with its "-".
		for (Transform d; (d = go.transform.Find("digit" + text.Length)) != null && d.gameObject.activeSelf;)
			text += d.GetComponent<UISprite>().spriteName.Substring(4);
		return text.Length > 0 ? text : null;
	}

	static void Show(GameObject go)
	{
		List<string> parts = new List<string> { go.name, go.activeSelf ? "on" : "off" };
		// The two flags differ only when the object is on but a parent is switched off.
		if (go.activeSelf != go.activeInHierarchy)
			parts.Add("(hidden by a parent)");
		string digits = Digits(go);
		if (digits != null)
			parts.Add("shows " + digits);
		foreach (Component c in go.GetComponentsInChildren<Component>().Where(x => x.gameObject == go))
		{
			if (c is UILabel l) parts.Add("label \"" + l.text + "\"");
			// "grey" is reported only when the colour equals Color.gray exactly.
			if (c is UISprite s) parts.Add("sprite " + s.spriteName + (s.color == Color.gray ? " grey" : "") + (s.enabled ? "" : " hidden"));
			if (c is UIProgressBar p) parts.Add("value " + p.value.ToString("0.00"));
			if (c is UIToggle t) parts.Add("toggle " + t.value);
			if (c is UITweener tw) parts.Add(c.GetType().Name + (tw.enabled ? " playing" : ""));
			// Bools are listed as name=value, followed by the trigger names.
			if (c is Animator a) parts.Add("animator " + string.Join(",", a.bools.Select(b => b.Key + "=" + b.Value).Concat(a.triggers)));
			if (c is Animation an) parts.Add("animation " + an.playing);
			if (c is UITexture tex && tex.mainTexture != null) parts.Add("texture " + tex.mainTexture.name);
		}
		Console.WriteLine(string.Join("  ", parts));
	}

	static void Tree(IEnumerable<Transform> list, string indent)
	{
		foreach (Transform t in list)
		{
			// Transform is left out of each object's component list; each level of depth adds two
			// spaces of indent.
			Console.WriteLine(indent + t.gameObject.name + (t.gameObject.activeSelf ? "" : " (off)") + "  [" +
				string.Join(",", t.gameObject.GetComponentsInChildren<Component>().Where(x => x.gameObject == t.gameObject && !(x is Transform)).Select(x => x.GetType().Name)) + "]");
			Tree(t.Cast<Transform>(), indent + "  ");
		}
	}

	static void Table(string name)
	{
		// The class name is "Table" plus the typed name, found in the assembly that holds
		// DataManager, so "table tbl_sign" looks for Tabletbl_sign. It needs static Instance,
		// Load(path, bool) and ListData members; if one is missing, GetMethod returns null and the
		// call throws.
		Type type = typeof(DataManager).Assembly.GetType("Table" + name) ?? throw new ArgumentException("no table " + name);
		object table = type.GetMethod("Instance").Invoke(null, null);
		type.GetMethod("Load").Invoke(table, new object[] { Application.streamingAssetsPath + "/Config/Android/EN/" + name + ".dat", true });
		foreach (object row in (System.Collections.IEnumerable)type.GetMethod("ListData").Invoke(table, null))
			Console.WriteLine(string.Join("\t", row.GetType().GetFields().Select(f => f.GetValue(row))));
	}

	static void Data(string[] fields)
	{
		DataManager dm = SaveDataManager.Instance._dataManager;
		// Every public field of DataManager is shown unless names are given; names that match no
		// field print nothing.
		foreach (FieldInfo f in typeof(DataManager).GetFields())
		{
			if (fields.Length > 0 && Array.IndexOf(fields, f.Name) < 0)
				continue;
			object v = f.GetValue(dm);
			// Arrays are printed as their elements joined by commas.
			Console.WriteLine(f.Name + " = " + (v is Array a ? string.Join(",", a.Cast<object>()) : v));
		}
	}
}
