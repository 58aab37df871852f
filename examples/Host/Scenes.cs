// Builds each scene's objects in code, as the scene file would hold them: a generic filler gives
// every object field of a game script a child object of that name carrying the field's
// component, and a small table per scene sets what differs (names the scripts parse, extra
// components, prefabs, objects that start switched off).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Load resets the counts and extras tables, lets a scene builder make its root objects, and then
/// runs Finish on each root. Fill reads counts and Finish reads extras, so both must be set up
/// before the builder runs. Because Fill skips fields that already hold a value, builders assign
/// their special fields first and call Fill after.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program checks its argument against this list, so the switch in Load needs a case for each
	/// name.
	/// </summary>
	public static readonly string[] Names = { "start", "slots", "main", "net" };

	/// <summary>
	/// Array length per field name used by Fill; object arrays not listed here get 3 elements.
	/// </summary>
	static Dictionary<string, int> counts;
	/// <summary>
	/// Component types that Finish adds to any object with the given name.
	/// </summary>
	static Dictionary<string, Type[]> extras;

	/// <summary>
	/// Ends the current scene, builds the named one and wakes it (Awake, OnEnable); its Start runs
	/// in the first frame.
	/// </summary>
	public static void Load(string scene)
	{
		Player.BeginScene(scene);
		// Rebuilt on every Load; e.g. a "monsters" field gets 22 elements, named monsters1 to
		// monsters22.
		counts = new Dictionary<string, int> { { "collectionSuitList_tomato", 18 }, { "collectionSuitList_onion", 18 },
			{ "suitSprites", 18 }, { "suitNums", 18 }, { "monsters", 22 }, { "itemBars", 2 }, { "lights", 2 },
			{ "unFinishedWidgets", 2 }, { "finishedWidgets", 2 } };
		extras = new Dictionary<string, Type[]>();
		// A name can appear in several calls and its types add up in order: startBtn ends with
		// TweenScale, UISprite, BoxCollider and UIButton.
		Extra(typeof(TweenScale), "startBtn", "spinStart", "spinFree", "stopBtn", "libao_1RMB", "libao_CW", "showDailyTip", "showCash",
			"sign", "startActivity", "cashprize", "Tooltip", "NewMonster", "Vote");
		Extra(typeof(UISprite), "startBtn", "signBtn", "totalSignBtn");
		Extra(typeof(BoxCollider), "startBtn");
		Extra(typeof(UIButton), "startBtn", "signBtn", "totalSignBtn", "gameScreen");
		Extra(typeof(DisableEvent), "libao_1RMB", "libao_CW");
		Extra(typeof(SetAndClearCurrWindow), "shop", "cashprize", "NewMonster", "Vote", "rewardMultiPrefab");
		Extra(typeof(TweenPosition), "dailyMissionIcon");

		// The SaveDataManager prefab is made and registered only while no instance exists.
		if (SaveDataManager.Instance == null)
		{
			GameObject prefab = new GameObject("SaveDataManager");
			prefab.AddComponent<SaveDataManager>();
			Player.MakeAsset(prefab);
			Resources.Register("Prefab/SaveDataManager", prefab);
		}
		Resources.Register("Anim/Button", new AnimationClip());
		// The net scene builds no SoundManager.
		if (scene != "net" && SoundManager.Instance == null)
			Fill(new GameObject("SoundManager").AddComponent<SoundManager>());

		switch (scene)
		{
			case "start": StartScene(); break;
			case "slots": Slots(); break;
			case "main": MainScene(); break;
			case "net": new GameObject("WWWConnect").AddComponent<WWWConnect>(); break;
			default: throw new ArgumentException("no scene " + scene);
		}
		// Finish runs after the builder, so its extras also reach objects that Fill made and named
		// after fields.
		foreach (GameObject root in Player.roots)
			Finish(root.transform);
		Player.StartScene();
	}

	static void Extra(Type type, params string[] names)
	{
		foreach (string name in names)
		{
			extras.TryGetValue(name, out Type[] list);
			// The first type for a name starts a new array; later ones are appended.
			extras[name] = list == null ? new[] { type } : Append(list, type);
		}
	}

	static Type[] Append(Type[] list, Type type)
	{
		// Array.Resize makes a new array, so the caller must store what Append returns (Extra
		// does).
		Array.Resize(ref list, list.Length + 1);
		list[list.Length - 1] = type;
		return list;
	}

	// ---- generic filler ---------------------------------------------------------------------

	static GameObject Go(string name, Transform parent = null, float x = 0)
	{
		GameObject go = new GameObject(name);
		// With no parent the object is a root; only the local x is set.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, 0, 0);
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		T c = Go(name, parent).AddComponent<T>();
		Fill(c);
		return c;
	}

	static bool IsObject(Type t)
	{
		return typeof(UnityEngine.Object).IsAssignableFrom(t);
	}

	/// <summary>
	/// Gives each empty public object field of a game script a child object of the field's name.
	/// </summary>
	public static void Fill(Component c)
	{
		// Only fields declared in the game's assembly (DataManager's) are filled, so engine fields
		// on base types are skipped. Null strings become "", null object arrays get elements named
		// field+1, field+2..., and null object fields get one child named after the field. Value
		// fields and arrays of non-objects are left untouched.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.DeclaringType.Assembly != typeof(DataManager).Assembly)
				continue;
			object v = f.GetValue(c);
			Type t = f.FieldType;
			if (t == typeof(string) && v == null)
				f.SetValue(c, "");
			else if (t.IsArray && IsObject(t.GetElementType()) && v == null)
			{
				// The length comes from counts, or is 3 when the field name is not listed there.
				int n = counts.TryGetValue(f.Name, out int count) ? count : 3;
				Array a = Array.CreateInstance(t.GetElementType(), n);
				for (int i = 0; i < n; i++)
					a.SetValue(Make(t.GetElementType(), f.Name + (i + 1), c.transform), i);
				f.SetValue(c, a);
			}
			else if (IsObject(t) && (UnityEngine.Object)v == null)
				f.SetValue(c, Make(t, f.Name, c.transform));
		}
	}

	static object Make(Type t, string name, Transform parent)
	{
		// A Texture is not put into the hierarchy; it is only a named texture object.
		if (t == typeof(Texture))
			return new Texture { name = name };
		GameObject go = Go(name, parent);
		if (t == typeof(GameObject))
			return go;
		if (t == typeof(Transform))
			return go.transform;
		// Each new component is filled in turn, so filling recurses through nested script fields.
		Component c = go.AddComponent(t);
		Fill(c);
		return c;
	}

	// Extra components by name, then the prefabs the scripts instantiate are turned into assets.
	static void Finish(Transform t)
	{
		// Extras are added first, skipping types the object already has, and then the children are
		// finished depth-first.
		if (extras.TryGetValue(t.gameObject.name, out Type[] types))
			foreach (Type type in types)
				if (t.gameObject.GetComponent(type) == null)
					t.gameObject.AddComponent(type);
		foreach (Transform child in t)
			Finish(child);
		// rewardMultiPrefab gets RewardMulti after its children are done, and is then detached and
		// turned into an asset so it stays out of the scene.
		if (t.gameObject.name == "rewardMultiPrefab")
		{
			Fill(t.gameObject.AddComponent<RewardMulti>());
			t.parent = null;
			Player.MakeAsset(t.gameObject);
		}
	}

	static void Off(params GameObject[] objects)
	{
		// Called at the end of each builder, because most of these objects only exist once Fill
		// has run.
		foreach (GameObject go in objects)
			go.SetActive(false);
	}

	static void Tooltip()
	{
		Tooltip tip = Go("Tooltip").AddComponent<Tooltip>();
		// easytip is set and given its EasyTip before Fill(tip), so Fill leaves that field alone.
		tip.easytip = Go("easytip", tip.transform);
		Fill(tip.easytip.AddComponent<EasyTip>());
		Fill(tip);
	}

	static SoundSetting Settings(Transform parent)
	{
		SoundSetting settings = Go("SoundSetting", parent).AddComponent<SoundSetting>();
		// Each toggle gets a child "Sprite". The settings object is not filled here; StartScene
		// fills it itself.
		settings.music = Go("music", settings.transform).AddComponent<UIToggle>();
		settings.soundEffect = Go("soundEffect", settings.transform).AddComponent<UIToggle>();
		Go("Sprite", settings.music.transform);
		Go("Sprite", settings.soundEffect.transform);
		return settings;
	}

	// ---- scenes -----------------------------------------------------------------------------

	static void StartScene()
	{
		UIManagerForStartScene ui = Go("UIManagerForStartScene").AddComponent<UIManagerForStartScene>();
		Transform t = ui.transform;
		Go("btn_moregame", t);
		ui.soundSetting = Settings(t);
		Fill(ui.soundSetting);
		ui.soundSetting.bgMusicType = BgMusicType.start;

		// The stage pages: the scroll view moves them by stageOffset {0, -650, 650}.
		Transform scroll = Go("scroll", t).AddComponent<UIScrollView>().transform;
		Transform row = Go("pageRow", t).transform;
		// page3 sits under an extra holder object, while page1 and page2 sit directly in the row.
		ui.page = new[] { Go("page1", row), Go("page2", row), Go("page3", Go("page3holder", row).transform) };
		ui.stageWidgets = new GameObject[3];
		for (int i = 0; i < 3; i++)
			ui.stageWidgets[i] = Go("stageWidget" + (i + 1), t);
		// Each Animator is put on its stage widget, so stageAnim[i] belongs to stageWidgets[i].
		ui.stageAnim = Array.ConvertAll(ui.stageWidgets, w => w.AddComponent<Animator>());
		ui.canUnlocks = new GameObject[3];
		for (int i = 0; i < 3; i++)
			ui.canUnlocks[i] = Go("canUnlock" + (i + 1), t);
		Array.ForEach(ui.canUnlocks, c => c.AddComponent<Animator>());

		ui.sign = Go("sign", t).AddComponent<Sign>();
		ui.sign.singleSign = Go("singleSign", ui.sign.transform);
		Fill(ui.sign.singleSign.AddComponent<SingleSign>());
		// numSigned sits under a numSignedBar object, two levels below sign.
		ui.sign.numSigned = Go("numSigned", Go("numSignedBar", ui.sign.transform).transform).transform;
		Fill(ui.sign);

		ui.startActivity = Go("startActivity", t).AddComponent<StartActivity>();
		ui.startActivity.grid = Go("grid", ui.startActivity.transform).AddComponent<UIGrid>();
		ui.startActivity.items = new StartActivityItem[5];
		for (int i = 0; i < 5; i++)
		{
			// Each item is named "item" followed by its StartActivityType name and placed under
			// the grid.
			StartActivityItem item = Go("item" + (StartActivityType)i, ui.startActivity.grid.transform).AddComponent<StartActivityItem>();
			item.itemType = (StartActivityType)i;
			item.gameObject.AddComponent<UISprite>();
			Fill(item);
			StartActiveEffectShow effect = item.gameObject.AddComponent<StartActiveEffectShow>();
			Fill(effect);
			// _Top and _Bottom are created by Fill(effect) and placed 50 units above and 50 units
			// below the item.
			effect._Top.localPosition = new Vector3(0, 50, 0);
			effect._Bottom.localPosition = new Vector3(0, -50, 0);
			ui.startActivity.items[i] = item;
		}
		Fill(ui.startActivity);
		// The red dot sits on the button that opens the panel.
		ui.startActivity.trggeButtonNewMsg.transform.parent = t;
		Fill(ui);

		// ghh centres on its pages after the screen has subscribed: it comes last.
		ui.ghh = Go("ghh", scroll);
		// stage3 sits at -650, stage1 at 0 and stage2 at 650, matching the stageOffset values.
		ui.stage3Panel = Go("stage3", ui.ghh.transform, -650);
		Go("stage1", ui.ghh.transform, 0);
		Go("stage2", ui.ghh.transform, 650);
		// UICenterOnChild is added only after its three pages exist.
		ui.ghh.AddComponent<UICenterOnChild>();
		// slideGuide was created by Fill(ui) earlier; here it gets its window component and view
		// type.
		ui.slideGuide.gameObject.AddComponent<SetAndClearCurrWindow>();
		ui.slideGuide.type = TeachType_View.SlideToStage;

		StartHelp help = Go("StartHelp").AddComponent<StartHelp>();
		help.grid = Go("grid", help.transform).AddComponent<UICenterOnChild>();
		for (int i = 1; i <= 3; i++)
			Go("help" + i, help.grid.transform, (i - 1) * 600);
		Fill(help);
		Tooltip();

		// Everything listed here exists by now, including the fields Fill created and signed,
		// which was made when the single sign was filled.
		Off(ui.sign.gameObject, ui.sign.singleSign, ui.startActivity.gameObject, ui.libao_1RMB, ui.libao_CW, ui.showDailyTip,
			ui.showCash, ui.slideGuide.gameObject, ui.quitScreen, ui.closeSettingScreen, ui.sign.singleSign.GetComponent<SingleSign>().signed);
	}

	static void Slots()
	{
		// SlotManager is not filled; its slotBet is shared with the one Fill(ui) makes.
		SlotManager slot = Go("SlotManager").AddComponent<SlotManager>();
		UIManager ui = Go("UIManager").AddComponent<UIManager>();
		ui.autoList = Go("autoList", ui.transform);
		// The auto buttons are labelled 10, 20 and 50 and are made before Fill(ui), so Fill keeps
		// this autoList.
		foreach (string count in new[] { "10", "20", "50" })
		{
			UIButton button = Go("auto" + count, ui.autoList.transform).AddComponent<UIButton>();
			Go("label", button.transform).AddComponent<UILabel>().text = count;
		}
		Fill(ui);
		slot.slotBet = ui.slotBet;
		Settings(ui.transform);
		Tooltip();
		Off(ui.shop.gameObject, ui.libao_CW);
	}

	static void MainScene()
	{
		gameManager game = Go("gameManager").AddComponent<gameManager>();
		// Vote is made as a root and assigned before Fill(game), so the game uses this object and
		// Fill makes no child for it.
		Vote vote = Add<Vote>("Vote");
		game.vote = vote;
		Fill(game);
		Go("logicManager").AddComponent<logicManager>();
		UIManagerForMainScene ui = Go("UIManagerForMainScene").AddComponent<UIManagerForMainScene>();
		Transform t = ui.transform;
		// numDailyMissions sits under a dailyMissionBadge object.
		ui.numDailyMissions = Go("numDailyMissions", Go("dailyMissionBadge", t).transform).transform;
		ui.heroSkillButtons = new GameObject[3];
		for (int i = 0; i < 3; i++)
			ui.heroSkillButtons[i] = Go("heroSkillButton" + (i + 1), t);
		Array.ForEach(ui.heroSkillButtons, b => b.AddComponent<UISprite>());
		Fill(ui);
		Go("button", ui.gameScreen.transform).AddComponent<UIButton>();
		Settings(t);

		TeachManager teach = Go("TeachManager").AddComponent<TeachManager>();
		string[] viewTargets = { "", "combocoin", "", "btn_box", "", "" };
		teach.viewTeachList = new TeachView[5];
		for (int i = 0; i < 5; i++)
		{
			// Asset builds a filled object with a targetPanel child and a SetAndClearCurrWindow,
			// then turns it into an asset; the name comes from the view type.
			teach.viewTeachList[i] = Asset<TeachView>("TeachView_" + (TeachType_View)i);
			teach.viewTeachList[i].type = (TeachType_View)i;
			teach.viewTeachList[i].targetName = viewTargets[i];
		}
		string[] guideTargets = { "btn_collect", "btn_mix", "btn_skill", "btn_skill" };
		teach.guideTeachList = new TeachGuide[4];
		for (int i = 0; i < 4; i++)
		{
			teach.guideTeachList[i] = Asset<TeachGuide>("TeachGuide_" + (TeachType_Guide)i);
			teach.guideTeachList[i].type = (TeachType_Guide)i;
			teach.guideTeachList[i].targetName = guideTargets[i];
			// Every guide entry is marked bOrderly.
			teach.guideTeachList[i].bOrderly = true;
		}
		Fill(teach);

		NewMonster newMonster = Add<NewMonster>("NewMonster");
		// The 22 monsters Fill made for NewMonster (see counts) all start switched off.
		Off(newMonster.monsters);
		// The chosen hero's monsters: gameManager has not read the hero yet while the scene is built.
		bool tomato = SaveDataManager.Instance == null || SaveDataManager.Instance._dataManager.curChooseHero == HeroType.Tomato;
		for (int i = 0; i < 3; i++)
		{
			monster m = Go("monster" + (i + 1)).AddComponent<monster>();
			// The first three monster types of the chosen hero: Tomato1+i, or Onion1+i; with no
			// SaveDataManager the tomato ones are used.
			m.type = (tomato ? MonsterType.Tomato1 : MonsterType.Onion1) + i;
			m.data = new MonsterData { name = "monster " + m.type, des = "what " + m.type + " does" };
		}

		// The board: coins, the push box and the walls, and the areas where coins leave it.
		Go("frontEdge").AddComponent<coinDestroyArea_main_contro>();
		Go("flanks").AddComponent<coinDestroyArea_twoFlanks_contro>();
		Go("map").AddComponent<coinAllDestroyArea>();
		for (int i = 1; i <= 5; i++)
			Go("coin" + i).AddComponent<BoxCollider>();
		// The push box and the wall are told apart by tag.
		Go("pushbox").AddComponent<BoxCollider>().tag = "pushbox";
		Go("wall").AddComponent<BoxCollider>().tag = "wall";

		// Small components the scene uses.
		GameObject cam = Go("MainCamera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Add<UIViewport>("viewport");
		Go("buttonAnim").AddComponent<PlayAnimation>();
		GameObject label = Go("arabicLabel");
		// The label's text is set before the second component is added to the same object.
		label.AddComponent<UILabel>().text = Words.FinishDailyMission;
		label.AddComponent<abraicFucking>();
		Fill(Go("coinIcon").AddComponent<numIcon>());
		Tooltip();

		Off(ui.shop.gameObject, ui.collectionScreen.gameObject, ui.dailyMissionMgr.gameObject, ui.menuBars, newMonster.gameObject,
			vote.gameObject, game.labaPanel, teach.collectionSuitMixBtn, teach.btn_collect, teach.btn_mix, teach.btn_skill,
			teach.combocoin, teach.btn_box);
	}

	static T Asset<T>(string name) where T : Component
	{
		// Add fills the component before the targetPanel child and window component are added.
		T c = Add<T>(name);
		Go("targetPanel", c.transform);
		c.gameObject.AddComponent<SetAndClearCurrWindow>();
		Player.MakeAsset(c.gameObject);
		return c;
	}
}
