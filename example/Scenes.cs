/*
 * Builds the game's four scenes in code and registers a builder for each under the name the
 * scripts load. Each builder makes GameObjects, which join the current scene as they are made,
 * then adds the scripts and fills their fields, by reflection where a field is private or chosen
 * by name. Tappable objects carry a Ui whose click calls into a script, and Game.Tap and
 * Game.Screen read those Ui components. The Gameplay builder makes ten inactive levels from the
 * Routes table. Pickup stops get two pupils each, and each school or last stop is handed the
 * pupils still aboard whose walker type its Takes entry names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>What the player can tap, and what it does; a panel, lock or pedal has no click.</summary>
public class Ui : Component
{
	/// <summary>
	/// A null click leaves the object listed by Game.Screen, but Game.Tap refuses to tap it.
	/// </summary>
	public Action click;
	/// <summary>
	/// While this object is active in the hierarchy, Game.Tap refuses the tap; LevelsScene sets it
	/// to the level's lock button.
	/// </summary>
	public GameObject cover;
}

/// <summary>
/// The four scenes, built in code as the engine would load them: only what the scripts look up or
/// are given, with blank textures for art.
/// </summary>
public static class Scenes
{
	/// <summary>The bus's paint, one asset shared by the paint shop and the levels.</summary>
	public static readonly Material busPaint = new Material { name = "bus" };
	/// <summary>
	/// The same three texture instances go to both BusSelection and GameManager.
	/// </summary>
	public static readonly Texture[] paints = { new Texture { name = "paint0" }, new Texture { name = "paint1" }, new Texture { name = "paint2" } };

	/// <summary>
	/// Each level's stops in route order: a pickup stop's script with its pupils' walker, or a school
	/// or last stop's script (no walker).
	/// </summary>
	static readonly (Type stop, Type walker)[][] Routes =
	{
		new (Type, Type)[] { (typeof(CloseAnim), typeof(StudentsWaypoints)), (typeof(LevelComplete2), null) },
		new (Type, Type)[] { (typeof(Level2Students), typeof(StudentsWaypoints)), (typeof(Level2Students2), typeof(StartWaypoints2)), (typeof(LevelComplete2), null) },
		new (Type, Type)[] { (typeof(Level3Students), typeof(StudentsWaypoints)), (typeof(Level3Students1), typeof(StartWaypoints2)), (typeof(Level3Students2), typeof(StartWaypoints3)), (typeof(LevelComplete4), null) },
		new (Type, Type)[] { (typeof(Level3Student89), typeof(StartWaypoints32)), (typeof(LevelComplete), null) },
		new (Type, Type)[] { (typeof(Level3Students2), typeof(StartWaypoints3)), (typeof(Level8Student4), typeof(StartWaypoint84)), (typeof(School1Com), null), (typeof(LevelComplete2), null) },
		new (Type, Type)[] { (typeof(Level2Students), typeof(StudentsWaypoints)), (typeof(SchoolCom2), null), (typeof(Level3Students1), typeof(StartWaypoints2)), (typeof(LevelComplete2), null) },
		new (Type, Type)[] { (typeof(Level8Student2), typeof(StartWaypoint82)), (typeof(LevelComplete8), null) },
		new (Type, Type)[] { (typeof(Level3Students), typeof(StudentsWaypoints)), (typeof(Level8Student2), typeof(StartWaypoint82)), (typeof(LevelComplete8), null) },
		new (Type, Type)[] { (typeof(Level3Students2), typeof(StartWaypoints3)), (typeof(Level8Student2), typeof(StartWaypoint82)), (typeof(LevelComplete4), null) },
		new (Type, Type)[] { (typeof(Level3Students), typeof(StudentsWaypoints)), (typeof(Level3Student89), typeof(StartWaypoints32)), (typeof(Level3Students2), typeof(StartWaypoints3)), (typeof(Level8Student2), typeof(StartWaypoint82)), (typeof(LevelComplete), null) },
	};

	/// <summary>The field that holds a pickup stop's pupils.</summary>
	static readonly Dictionary<Type, string> PupilsField = new Dictionary<Type, string>
	{
		[typeof(CloseAnim)] = "Students", [typeof(Level2Students)] = "students", [typeof(Level2Students2)] = "students",
		[typeof(Level3Students)] = "Lvl31Students", [typeof(Level3Students1)] = "Lvl32Students", [typeof(Level3Students2)] = "Lvl33Students",
		[typeof(Level3Student89)] = "Lvl34Students", [typeof(Level8Student2)] = "Lvl82Students", [typeof(Level8Student4)] = "Lvl84Students",
	};

	/// <summary>For each school or last stop, the pickup walker of the pupils in students, students1, students2, students3.</summary>
	static readonly Dictionary<Type, Type[]> Takes = new Dictionary<Type, Type[]>
	{
		[typeof(LevelComplete)] = new[] { typeof(StudentsWaypoints), typeof(StartWaypoints32), typeof(StartWaypoints3), typeof(StartWaypoint82) },
		[typeof(LevelComplete2)] = new[] { typeof(StudentsWaypoints), typeof(StartWaypoints2) },
		[typeof(LevelComplete4)] = new[] { typeof(StudentsWaypoints), typeof(StartWaypoints2), typeof(StartWaypoints3), typeof(StartWaypoint82) },
		[typeof(LevelComplete8)] = new[] { typeof(StudentsWaypoints), typeof(StartWaypoint82) },
		[typeof(School1Com)] = new[] { typeof(StartWaypoints3), typeof(StartWaypoint84) },
		[typeof(SchoolCom2)] = new[] { typeof(StudentsWaypoints) },
	};

	/// <summary>
	/// Host.LoadScene looks a builder up by scene name, so this must run before the first load;
	/// calling it again only overwrites the same four entries.
	/// </summary>
	public static void Register()
	{
		Host.scenes["Main"] = MainScene;
		Host.scenes["BusSelection"] = BusScene;
		Host.scenes["Levels"] = LevelsScene;
		Host.scenes["Gameplay"] = GameplayScene;
	}

	/// <summary>
	/// The position is set before parenting and SetParent keeps it, so at is a world position. The
	/// constructor puts the object in the current scene's list, so the next LoadScene clears it.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 at = default)
	{
		var g = new GameObject(name);
		g.transform.position = at;
		g.transform.SetParent(parent);
		return g;
	}

	/// <summary>
	/// Panels, locks and pedals are made with a null click, so they show as on screen but cannot be
	/// tapped.
	/// </summary>
	static GameObject Button(string name, Action click, Transform parent = null)
	{
		var g = Make(name, parent);
		g.AddComponent<Ui>().click = click;
		return g;
	}

	/// <summary>
	/// Game.Screen lists each active Text as name=text.
	/// </summary>
	static Text Label(string name, string text = "")
	{
		var t = Make(name).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>Adds a script and sets its fields, private ones too, as the inspector does.</summary>
	static void Add(GameObject g, Type script, params (string field, object value)[] fields)
	{
		// AddComponent is generic, so the method is closed over the runtime type; the script must
		// derive from Component and have a parameterless constructor, or MakeGenericMethod throws.
		// Awake is not called here while a scene is building; Host.LoadScene wakes the active
		// objects once the builder returns.
		var c = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(g, null);
		foreach (var (field, value) in fields)
			script.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(c, value);
	}

	/// <summary>An inactive panel with buttons that call the game's OnClickCall by their names.</summary>
	static GameObject Panel(string name, GameManager game, params string[] buttons)
	{
		// The panel itself is a Ui with no click, and each child button passes its own name,
		// captured fresh in each foreach pass. The panel is hidden after the children are
		// parented, so they stay hidden with it through activeInHierarchy until the panel is
		// activated.
		var p = Button(name, null);
		foreach (var b in buttons) Button(b, () => game.OnClickCall(b), p.transform);
		p.SetActive(false);
		return p;
	}

	static void MainScene()
	{
		// Setting holds the control-mode buttons and starts hidden with them. Loading is left
		// active here, and while any object named Loading is active, Game.Tap refuses every tap.
		var s = Make("Menu").AddComponent<Main>();
		Button("Play", s.Play);
		Button("Controls", s.Controls);
		s.mute = Button("mute", s.Mute);
		s.unmute = Button("unmute", s.UnMute);
		Button("RateUs", s.RateUs);
		Button("MoreGame", s.MoreGame);
		Button("Privacy", s.Privacy);
		s.Setting = Button("Setting", null);
		Button("Button", s.Button, s.Setting.transform);
		Button("Tilt", s.Tilt, s.Setting.transform);
		Button("Steering", s.Steering, s.Setting.transform);
		s.Setting.SetActive(false);
		s.Loading = Button("Loading", null);
	}

	static void BusScene()
	{
		var s = Make("BusSelection").AddComponent<BusSelection>();
		// busPaint is static, so whatever texture is set on it outlives a scene change, which
		// clears only objects, routines and contacts; Game.Screen reports the texture's name.
		s.m = busPaint;
		s.texture = paints;
		s.Bus = Make("Bus");
		s.b_select = Button("b_select", s.Select);
		s.Lock = Button("Lock", null);
		s.b_shop = Button("b_shop", s.Shop);
		s.text1 = Label("text1", "1000").gameObject;
		s.text2 = Label("text2", "2000").gameObject;
		s.cashText = Label("cashText");
		Button("Next", s.Next);
		Button("Prev", s.Prev);
		Button("Back", s.Back);
	}

	static void LevelsScene()
	{
		var s = Make("LevelSelection").AddComponent<LevelSelection>();
		// Ten buttons, Level1 to Level10, call Levels with 0 to 9; level is copied because a
		// closure over i would see its final value, 10. From the second button on, each lock
		// (lock2 to lock10) is both the button's cover and the LevelSelection field of that name,
		// so hiding the lock frees the button. For example, with i = 3, Level4 calls Levels(3) and
		// lock4 covers it.
		for (int i = 0; i < 10; i++)
		{
			int level = i;
			var b = Button("Level" + (i + 1), () => s.Levels(level));
			if (i > 0) typeof(LevelSelection).GetField("lock" + (i + 1)).SetValue(s, b.GetComponent<Ui>().cover = Button("lock" + (i + 1), null));
		}
		Button("Back", s.Back);
		s.Loading = Button("Loading", null);
	}

	static void GameplayScene()
	{
		var game = Make("GameManager").AddComponent<GameManager>();
		var timer = Make("Timer").AddComponent<MyTimer>();
		Make("CashCount").AddComponent<CashCount>();
		game.doorOpen = Button("doorOpen", game.OpenDoor);
		game.doorClose = Button("doorClose", game.CloseDoor);
		game.b_Drive = Button("b_Drive", game.Drive);
		game.b_Reverse = Button("b_Reverse", game.Reverse);
		Button("Pause", game.Pause);
		game.Gas = Button("Gas", null);
		game.Break = Button("Break", null);
		game.pausePanel = Panel("pausePanel", game, "Resume", "Restart", "MainMenu");
		game.completePanel = Panel("completePanel", game, "Next", "Restart", "MainMenu");
		// The Share button sits in completePanel, so it shows only with that panel; its click is
		// set after ShareGame is added, because Button had nothing to call yet.
		var share = Button("Share", null, game.completePanel.transform).AddComponent<ShareGame>();
		share.valueX = share.valueY = 10000;
		share.GetComponent<Ui>().click = share.shareScreenshot;
		timer.fail_Panel = Panel("fail_Panel", game, "Restart", "MainMenu");
		game.cashText = Label("cashText");
		timer.timerText = Label("timerText");
		game.coins = Button("coins", null);
		game.coins.AddComponent<Animation>();
		game.coins.SetActive(false);
		game.m = busPaint;
		game.texture = paints;
		// One list gathers the pupils of every level in build order and is handed to the
		// GameManager as a single array.
		var pupils = new List<GameObject>();
		// ToArray builds all ten levels now, while the scene is still building.
		game.Levels = Enumerable.Range(0, Routes.Length).Select(n => Level(n, pupils)).ToArray();
		game.students = pupils.ToArray();
	}

	/// <summary>
	/// One level, inactive: the bus with its camera, the stops of its route in a row with a bare
	/// marker after the last, and two pupils a pickup stop, whose walkers lead to seats on the bus
	/// and, from the stop that lets them off, to the school.
	/// </summary>
	static GameObject Level(int n, List<GameObject> allPupils)
	{
		var level = Make("Level" + (n + 1));
		var bus = Make("Bus", level.transform);
		bus.tag = "Player";
		bus.AddComponent<Collider>();
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<Animator>();
		Make("BusCamera", bus.transform).AddComponent<Camera>();
		Make("LevelManager", level.transform).AddComponent<LevelManager>();
		var aboard = new List<(GameObject pupil, Type walker)>();
		var route = Routes[n];
		// The loop runs once past the route so that a bare Stop marker follows the last stop.
		// Stops lie 30 apart on z, so a two-stop route gets Stop0 at 30, Stop1 at 60 and the bare
		// Stop2 at 90.
		for (int i = 0; i <= route.Length; i++)
		{
			float z = 30 * (i + 1);
			var stop = Make("Stop" + i, level.transform, new Vector3(0, 0, z));
			stop.tag = "Stop";
			stop.AddComponent<Collider>().isTrigger = true;
			if (i == route.Length) break;
			var (script, walker) = route[i];
			if (walker != null)
			{
				// CloseAnim only parents the pupils, so its stop holds the bus with FreezePlayer.
				if (script == typeof(CloseAnim)) stop.AddComponent<FreezePlayer>();
				var pupils = new GameObject[2];
				for (int k = 0; k < 2; k++)
				{
					// Pupils stand at x 4 beside the stop, one a unit behind the other. Their
					// walker goes first to a curb before the stop, then to a seat parented to the
					// bus, so the seat moves with the bus. The two drop-off scripts start disabled
					// and get their school point only when a later stop takes the pupil.
					pupils[k] = Make("Pupil", level.transform, new Vector3(4, 0, z + k));
					pupils[k].AddComponent<Animator>();
					Add(pupils[k], walker, ("points", new[] {
						Make("Curb", level.transform, new Vector3(2, 0, z - 2)), Make("Seat", bus.transform, new Vector3(0.5f * k, 0, 0)) }));
					pupils[k].AddComponent<CompleteStudentsWaypoints>().enabled = false;
					pupils[k].AddComponent<Level5StudentsCom>().enabled = false;
					// aboard keeps each pupil with its walker type until a school or last stop
					// takes it.
					aboard.Add((pupils[k], walker));
				}
				allPupils.AddRange(pupils);
				Add(stop, script, (PupilsField[script], pupils));
				continue;
			}
			// Takes names, for the fields students, students1, students2 and so on, the walker
			// type of the pupils each field gets.
			var fields = new List<(string, object)>();
			var takes = Takes[script];
			for (int k = 0; k < takes.Length; k++)
			{
				var group = aboard.Where(p => p.walker == takes[k]).Select(p => p.pupil).ToArray();
				// k = 0 gives students, and k = 2 gives students2.
				string field = "students" + (k == 0 ? "" : k.ToString());
				// A field holding a single GameObject gets only the first matching pupil, and the
				// other stays aboard for a later stop. A type with no pupil aboard gives an empty
				// array, or null for a single field.
				bool single = script.GetField(field).FieldType == typeof(GameObject);
				if (single) group = group.Take(1).ToArray();
				// Removing the pupils sends each one to one stop only. In the fifth level,
				// School1Com takes the StartWaypoints3 and StartWaypoint84 pupils, so
				// LevelComplete2 after it finds no pupil of its two types.
				aboard.RemoveAll(p => group.Contains(p.pupil));
				// Each group gets its own School marker at x −8, level with the stop, set as the
				// point of both drop-off scripts.
				var school = new[] { Make("School", level.transform, new Vector3(-8, 0, z)) };
				foreach (var p in group)
				{
					p.GetComponent<CompleteStudentsWaypoints>().points = school;
					p.GetComponent<Level5StudentsCom>().points = school;
				}
				fields.Add((field, single ? group.FirstOrDefault() : group));
			}
			Add(stop, script, fields.ToArray());
		}
		// Only the first level gets traffic, the parent and the hint.
		if (n == 0) Sights(level.transform);
		// Levels start inactive, so their scripts neither start nor are found by tag until a level
		// is activated; Game.Drive looks up the Player and Stop tags among active objects only.
		level.SetActive(false);
		return level;
	}

	/// <summary>The first level's traffic, parent, road lines and a hint that goes after a while.</summary>
	static void Sights(Transform level)
	{
		var light = Make("TrafficLight", level, new Vector3(-10, 0, 15));
		// The light faces +x, toward the car lane at x −20 to −35.
		light.transform.rotation = Quaternion.LookRotation(Vector3.right);
		var raycasting = light.AddComponent<PlayerRaycasting>();
		for (int k = 1; k <= 4; k++)
		{
			// Car k stands at x = −15 − 5k, so Car1 is at −20 and Car4 at −35, and its WayPoints
			// loop it out to z 50 and back to z 0.
			var car = Make("Car" + k, level, new Vector3(-15 - 5 * k, 0, 0));
			car.AddComponent<WayPoints>().points = new[] { Make("CarPoint", level, new Vector3(-15 - 5 * k, 0, 50)), Make("CarPoint", level, new Vector3(-15 - 5 * k, 0, 0)) };
			// GetField without binding flags finds only public fields, so PlayerRaycasting's Car1
			// to Car4 must be public.
			typeof(PlayerRaycasting).GetField("Car" + k).SetValue(raycasting, car);
		}
		var parent = Make("Parent", level, new Vector3(8, 0, 60));
		parent.AddComponent<NavMeshAgent>();
		// The parent's agent heads for a gate across the road at the same z, 60; Game.Screen
		// prints the destination once one is set.
		parent.AddComponent<NavMeshAgentScript>().target = Make("Gate", level, new Vector3(-8, 0, 60)).transform;
		var road = Make("Road", level);
		road.AddComponent<Renderer>();
		road.AddComponent<ChangeTextureOffset>();
		var road1 = Make("Road1", level);
		road1.AddComponent<Renderer>();
		road1.AddComponent<ChangeTextureOffset1>();
		var hint = Button("Hint", null, level);
		Add(hint, typeof(TimedObjectDestructor), ("m_TimeOut", 5f), ("m_DetachChildren", true));
		Make("Arrow", hint.transform);
	}
}
