using System.Linq;
using System.Reflection;
using admob;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example as a new player would: fresh storage, then taps and waits.</summary>
static class Play
{
	public static string Open(string scene, params (string key, int value)[] stored)
	{
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in stored) PlayerPrefs.SetInt(key, value);
		Time.timeScale = 1;
		// A new run: every script's static flag is false again.
		foreach (var flag in typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).Where(f => f.FieldType == typeof(bool)))
			flag.SetValue(null, false);
		Admob.Instance().banners.Clear();
		Game.Start(scene);
		return Game.Screen();
	}

	public static string Level(int levelStart, params (string key, int value)[] stored) =>
		Open("Gameplay", stored.Append(("LevelStart", levelStart)).ToArray());

	/// <summary>Runs the commands and gives the screen after the last.</summary>
	public static string Do(params string[] commands) => commands.Aggregate("", (_, c) => Game.Do(c));

	/// <summary>Drives to the stop shown, opens the door, waits for the close button and closes it.</summary>
	public static string Stop() => Do("drive", "doorOpen", "wait 6", "doorClose");

	public static GameObject Find(string name) => GameObject.Find(name);

	public static bool Shown(string name) => Find(name) != null;

	public static bool Banner(string tag) => Admob.Instance().banners.Contains(tag);

	public static GameObject Bus => GameObject.FindGameObjectWithTag("Player");

	public static GameObject[] Pupils => Host.Active().Where(g => g.name == "Pupil").ToArray();
}
