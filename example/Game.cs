using System;
using System.Globalization;
using System.Linq;
using System.Text;
using admob;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's hands and eyes: taps a button, waits, drives the bus to the stop shown, and prints
/// what is on screen. Each command is played inside frames of the engine stand-in.
/// </summary>
public static class Game
{
	public const float Frame = 0.02f;
	public const float Speed = 10f;

	public static void Start(string scene = "Main")
	{
		Scenes.Register();
		Host.LoadScene(scene);
		Settle();
	}

	/// <summary>Three frames, so that a scene asked for is loaded and its level's scripts have started.</summary>
	static void Settle()
	{
		for (int i = 0; i < 3; i++) Host.Step(Frame);
	}

	public static string Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string said = "";
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
			Wait(seconds);
		else if (line.Trim() == "drive")
			Drive();
		else if (!Tap(line.Trim()))
			said = line.Trim() + ": nothing to tap\n";
		Settle();
		return said + Screen();
	}

	/// <summary>Taps the button if it is on screen and nothing covers it (its lock, or the Loading panel).</summary>
	public static bool Tap(string name)
	{
		var ui = GameObject.Find(name)?.GetComponent<Ui>();
		if (ui?.click == null || ui.cover?.activeInHierarchy == true || GameObject.Find("Loading") != null) return false;
		// As in the engine, a script's exception is written out and play goes on.
		try { ui.click(); }
		catch (Exception e) { Debug.Log(e); }
		return true;
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Frame); i++) Host.Step(Frame);
	}

	/// <summary>Drives the bus to the stop marker now shown at a steady speed, unless it is held or time is frozen.</summary>
	public static void Drive()
	{
		var bus = GameObject.FindGameObjectWithTag("Player");
		var stop = GameObject.FindGameObjectWithTag("Stop");
		if (bus == null || stop == null) return;
		var body = bus.GetComponent<Rigidbody>();
		while (!body.isKinematic && Time.timeScale > 0 && stop.activeInHierarchy && Vector3.Distance(bus.transform.position, stop.transform.position) > 0.01f)
		{
			bus.transform.position = Vector3.MoveTowards(bus.transform.position, stop.transform.position, Speed * Frame);
			Host.Step(Frame);
		}
	}

	public static string Screen()
	{
		var on = Host.Active().ToList();
		var s = new StringBuilder();
		s.AppendLine("scene: " + Host.scene + (Time.timeScale == 0 ? " (time frozen)" : ""));
		s.AppendLine("on screen: " + string.Join(" ", on.Where(g => g.GetComponent<Ui>() != null).Select(g => g.name)));
		s.AppendLine("texts: " + string.Join(" ", on.Select(g => g.GetComponent<Text>()).Where(t => t != null).Select(t => t.gameObject.name + "=" + t.text)));
		s.AppendLine("banners: " + string.Join(" ", Admob.Instance().banners));
		var bus = GameObject.FindGameObjectWithTag("Player");
		if (bus != null) s.AppendLine("bus: " + bus.transform.position + (bus.GetComponent<Rigidbody>().isKinematic ? " held" : ""));
		s.AppendLine($"paint: {Scenes.busPaint.mainTexture?.name}  sound: {(AudioListener.pause ? "paused" : "on")}  cash: {PlayerPrefs.GetInt("Cash")}");
		s.AppendLine($"ads shown: admob {Admob.Instance().interstitialsShown}, unity {UnityEngine.Advertisements.Advertisement.shown}, heyzap {Heyzap.HZInterstitialAd.shown}, startapp {StartApp.StartAppWrapper.adsShown}");
		foreach (var agent in on.Select(g => g.GetComponent<NavMeshAgent>()).Where(a => a?.destination != null))
			s.AppendLine(agent.gameObject.name + " heads for " + agent.destination);
		if (Application.lastOpened != null) s.AppendLine("last opened: " + Application.lastOpened);
		if (AndroidJavaObject.lastStarted != null) s.AppendLine("last shared: " + AndroidJavaObject.lastStarted.className);
		if (Social.reports.Count > 0) s.AppendLine("last achievement: " + Social.reports.Last());
		return s.ToString();
	}
}
