/*
 * Plays the Gameplay scene through the Play helpers and checks what a level does: the saved paint
 * and level at the start, the drive controls, stops shown one at a time, the door with pupils
 * boarding or leaving, pay, the countdown and its fail panel, pause, ads and their fallbacks,
 * traffic, sharing a screenshot and the hint. Every test begins with Level, which wipes stored
 * prefs and public static bools and opens Gameplay at a chosen LevelStart. Stop() serves one whole
 * stop. Ad counters are not reset by Level, so each test reads them before acting and compares
 * after.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Heyzap;
using Xunit;
using static Play;

/// <summary>A level, its stops, doors, walkers, timer, panels and sights.</summary>
public class LevelTests
{
	/// <summary>
	/// Reads the countdown as the player sees it, in minutes and two-digit seconds such as 1:39.
	/// </summary>
	static string TimerText => Find("timerText").GetComponent<UnityEngine.UI.Text>().text;

	/// <summary>
	/// Takes the first T on an object that is at the root or whose parent is active in the
	/// hierarchy, so scripts under a switched-off level are skipped; First throws when nothing
	/// matches.
	/// </summary>
	static T Script<T>() where T : class => Host.objects.Where(g => g.transform.parent == null || g.transform.parent.gameObject.activeInHierarchy).Select(g => g.GetComponent<T>()).First(c => c != null);

	/// <summary>
	/// Stored bus 2 should put paints[2] on the bus material, and LevelStart 3 should leave
	/// Levels[3] the only one of ten active, with drive controls, no door button and the Game
	/// banner.
	/// </summary>
	[Fact]
	public void LevelOpensWithSavedPaintChosenLevelAndDriveControls()
	{
		Level(3, ("bus", 2));
		var game = Script<GameManager>();
		Assert.Same(Scenes.paints[2], Scenes.busPaint.mainTexture);
		Assert.Equal(new[] { 3 }, Enumerable.Range(0, 10).Where(i => game.Levels[i].activeSelf));
		Assert.False(game.animCam.activeSelf);
		Assert.True(Shown("b_Drive") && Shown("Gas") && !Shown("b_Reverse") && !Shown("Break") && !Shown("doorOpen"));
		Assert.True(Banner("Game"));
	}

	/// <summary>
	/// LevelStart 10 lies past the ten levels, so no level turns on and no object is tagged Player,
	/// yet the timer still shows level 0's 1:39.
	/// </summary>
	[Fact]
	public void LevelStartWithoutALevelActivatesNone()
	{
		Level(10);
		Assert.True(Script<GameManager>().Levels.All(l => !l.activeSelf));
		Assert.Null(Bus);
		Assert.Equal("1:39", TimerText);
	}

	/// <summary>
	/// Each button swaps the pair shown: drive mode offers Reverse with Break, reverse mode offers
	/// Drive with Gas.
	/// </summary>
	[Fact]
	public void DriveAndReverseSwapTheControls()
	{
		Level(0);
		Do("b_Drive");
		Assert.True(Shown("b_Reverse") && Shown("Break") && !Shown("b_Drive") && !Shown("Gas"));
		Do("b_Reverse");
		Assert.True(Shown("b_Drive") && Shown("Gas") && !Shown("b_Reverse") && !Shown("Break"));
	}

	/// <summary>
	/// Only Stop0 is found by tag at first; one drive raises LevelManager.reach to 1 and Stop1
	/// takes its place.
	/// </summary>
	[Fact]
	public void OnlyTheCurrentStopShowsAndReachingItMovesOn()
	{
		Level(0);
		Assert.Equal(new[] { "Stop0" }, GameObject.FindGameObjectsWithTag("Stop").Select(s => s.name));
		Do("drive");
		Assert.Equal(1, LevelManager.reach);
		Assert.Equal(new[] { "Stop1" }, GameObject.FindGameObjectsWithTag("Stop").Select(s => s.name));
	}

	/// <summary>
	/// At a pickup stop the bus turns kinematic, the door button appears, the boarding pupils
	/// become children of the bus and only the first of the two boarding flags is raised.
	/// </summary>
	[Fact]
	public void PickupStopHoldsBusShowsDoorParentsPupilsAndRaisesFlag()
	{
		Level(2);
		Do("drive");
		Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
		Assert.True(Shown("doorOpen") && !Shown("doorClose"));
		var boarded = Script<Level3Students>().Lvl31Students;
		Assert.All(boarded, p => Assert.Same(Bus.transform, p.transform.parent));
		Assert.True(Level3Students.stat31 && !Level3Students1.stat32);
		Do("doorOpen", "wait 6", "doorClose");
		var seat = boarded[0].transform.position;
		// As children of the bus the pupils ride along: the next drive moves the first one about
		// 30 units along z, within 0.5.
		Do("drive");
		Assert.Equal(30.0, boarded[0].transform.position.z - seat.z, 0.5);
	}

	/// <summary>
	/// Each row gives a LevelStart, how many full stops to serve first, and the walker class whose
	/// static start flag belongs to that stop; the flag must be false on arrival and true once the
	/// door opens.
	/// </summary>
	[Theory]
	[InlineData(0, 0, "StudentsWaypoints", "startWalking")]
	[InlineData(1, 1, "StartWaypoints2", "startWalking12")]
	[InlineData(2, 1, "StartWaypoints2", "startWalking12")]
	[InlineData(2, 2, "StartWaypoints3", "startWalking2")]
	[InlineData(3, 0, "StartWaypoints32", "startWalking32")]
	[InlineData(4, 1, "StartWaypoint84", "startWalking84")]
	[InlineData(6, 0, "StartWaypoint82", "startWalking82")]
	public void EachPickupStopStartsItsOwnWalkersAtTheDoor(int level, int stopsBefore, string walker, string flag)
	{
		Level(level);
		for (int i = 0; i < stopsBefore; i++) Stop();
		// GetType gives null for an unknown class name, so a wrong name fails the row with a null
		// reference rather than an assertion.
		var start = typeof(GameManager).Assembly.GetType(walker).GetField(flag);
		Do("drive");
		Assert.False((bool)start.GetValue(null));
		Do("doorOpen");
		Assert.True((bool)start.GetValue(null));
	}

	/// <summary>
	/// Opening the door stops the timer, sets the walk and openClicked flags, keeps every pupil
	/// standing, plays the bus's open state and turns on the side camera.
	/// </summary>
	[Fact]
	public void OpeningTheDoorPausesTimerStandsPupilsAndShowsCloseAfterSixSeconds()
	{
		Level(0);
		var game = Script<GameManager>();
		Do("drive", "doorOpen");
		Assert.False(MyTimer.time);
		Assert.True(StudentsWaypoints.startWalking && GameManager.openClicked);
		Assert.All(game.students, p => Assert.False(p.GetComponent<Animator>().GetBool("sit")));
		Assert.True(Bus.GetComponent<Animator>().GetBool("open") && game.animCam.activeSelf && !Shown("doorOpen"));
		// The close button comes at six seconds: hidden at 5.8, shown 0.2 later, and the timer
		// text may not change in between.
		string time = TimerText;
		Do("wait 5.8");
		Assert.False(Shown("doorClose"));
		Assert.Equal(time, TimerText);
		Do("wait 0.2");
		Assert.True(Shown("doorClose"));
	}

	/// <summary>
	/// A pupil stands still until the door opens, then is within one unit of its second point after
	/// five seconds, walking, and stays there for two more.
	/// </summary>
	[Fact]
	public void PupilsWalkTheirPointsAndStayAtTheLast()
	{
		Level(0);
		Do("drive");
		var pupil = Script<CloseAnim>().Students[0];
		var points = pupil.GetComponent<StudentsWaypoints>().points;
		var stand = pupil.transform.position;
		Do("wait 1");
		Assert.Equal(stand, pupil.transform.position);
		Do("doorOpen", "wait 5");
		Assert.True(pupil.GetComponent<Animator>().GetBool("walking"));
		var seat = pupil.transform.position;
		Assert.True(Vector3.Distance(seat, points[1].transform.position) <= 1f);
		Do("wait 2");
		Assert.Equal(seat, pupil.transform.position);
	}

	/// <summary>
	/// Closing pays 100 into Cash, plays coinsAnim, sits every pupil, frees the bus, restarts the
	/// timer and drops the side camera; the coins hide within a second.
	/// </summary>
	[Fact]
	public void ClosingTheDoorPaysSitsPupilsAndReleasesBus()
	{
		Level(0);
		var game = Script<GameManager>();
		Do("drive", "doorOpen", "wait 6", "doorClose");
		Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
		Assert.True(game.coins.activeSelf);
		Assert.Equal("coinsAnim", game.coins.GetComponent<Animation>().playing);
		Assert.All(game.students, p => Assert.True(p.GetComponent<Animator>().GetBool("sit")));
		Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
		Assert.True(MyTimer.time && !game.animCam.activeSelf);
		Do("wait 1");
		Assert.False(game.coins.activeSelf);
	}

	/// <summary>
	/// In LevelStart 0 one full stop and one drive reach the last stop: complete is set and every
	/// pupil is unparented, with its school walker on in place of the boarding one.
	/// </summary>
	[Fact]
	public void LastStopLetsPupilsOffToSchoolThenCloseCompletesTheLevel()
	{
		Level(0);
		Stop();
		Do("drive");
		var pupils = Script<LevelComplete2>().students;
		Assert.True(GameManager.complete);
		Assert.All(pupils, p => Assert.True(p.transform.parent == null && !p.GetComponent<StudentsWaypoints>().enabled && p.GetComponent<CompleteStudentsWaypoints>().enabled));
		int ads = Advertisement.shown;
		Do("doorOpen", "wait 6");
		Assert.All(pupils, p => Assert.True(Vector3.Distance(p.transform.position, p.GetComponent<CompleteStudentsWaypoints>().points[0].transform.position) <= 1f));
		// Closing then shows the complete panel, freezes time, swaps Game for panel3, shows one
		// Unity ad and leaves 200 cash, 100 per stop.
		Do("doorClose");
		Assert.True(Shown("completePanel") && Time.timeScale == 0 && Banner("panel3") && !Banner("Game"));
		Assert.Equal(ads + 1, Advertisement.shown);
		Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
	}

	/// <summary>
	/// In LevelStart 4 the third stop is a school: com1 is set but the level goes on, and both
	/// pupil lists leave the bus with Level5StudentsCom on; LevelStart 5 does the same at its
	/// second stop with CompleteStudentsWaypoints.
	/// </summary>
	[Fact]
	public void SchoolStopsHandPupilsToTheirSchoolWalkers()
	{
		Level(4);
		Stop();
		Stop();
		Do("drive");
		var school = Script<School1Com>();
		Assert.True(School1Com.com1 && !GameManager.complete);
		Assert.All(school.students.Concat(school.students1), p => Assert.True(p.GetComponent<Level5StudentsCom>().enabled && p.transform.parent == null));
		Do("doorOpen", "wait 6");
		Assert.True(Level5StudentsCom.completeWalking1);
		Assert.All(school.students1, p => Assert.True(Vector3.Distance(p.transform.position, p.GetComponent<Level5StudentsCom>().points[0].transform.position) <= 1f));
		Level(5);
		Stop();
		Do("drive");
		var pupil = Script<SchoolCom2>().students;
		Assert.True(pupil.GetComponent<CompleteStudentsWaypoints>().enabled && !pupil.GetComponent<StudentsWaypoints>().enabled);
		Assert.False(GameManager.complete);
	}

	/// <summary>
	/// Stops.Length is one more than the stops a level needs, so Length − 1 full stops finish it at
	/// 100 cash each; a Length of 3 means two stops and 200 cash, as in the LevelStart 0 test
	/// above.
	/// </summary>
	[Fact]
	public void EveryLevelCanBeFinishedAndUnlocksTheNext()
	{
		for (int n = 0; n < 10; n++)
		{
			Level(n);
			int stops = Script<LevelManager>().Stops.Length;
			Social.reports.Clear();
			for (int i = 1; i < stops; i++) Stop();
			Assert.True(Shown("completePanel"), "level " + (n + 1));
			Assert.Equal(100 * (stops - 1), PlayerPrefs.GetInt("Cash"));
			// Finishing LevelStart n stores n + 1 under Unlock(n + 1), which the level select
			// reads; the last level's key reads 0.
			Assert.Equal(n < 9 ? n + 1 : 0, PlayerPrefs.GetInt("Unlock" + (n + 1)));
			// The achievement may be reported more than once, but with a single id, numbered from
			// 1.
			Assert.Equal("ACHIEVEMENT_ID_" + (n + 1), Social.reports.Distinct().Single());
		}
		Do("Next");
		Assert.Equal("Levels", Host.scene);
	}

	/// <summary>
	/// The limit runs out at 100 seconds: no fail panel at 99.8, then 0.2 later the panel, frozen
	/// time, panel3, 0:00 and one Heyzap interstitial; Restart brings time back to 1.
	/// </summary>
	[Fact]
	public void TimerCountsDownAndFailsAtZeroWithOneAd()
	{
		Level(0);
		Assert.Equal("1:39", TimerText);
		int heyzap = HZInterstitialAd.shown;
		Do("wait 99.8");
		Assert.False(Shown("fail_Panel"));
		Do("wait 0.2");
		Assert.True(Shown("fail_Panel") && Time.timeScale == 0 && Banner("panel3"));
		Assert.Equal("0:00", TimerText);
		Assert.Equal(heyzap + 1, HZInterstitialAd.shown);
		Do("wait 1", "Restart");
		Assert.True(Time.timeScale == 1 && !Shown("fail_Panel"));
	}

	[Fact]
	public void TimerLimitFollowsTheLevel()
	{
		Level(9);
		Assert.Equal("4:44", TimerText);
	}

	[Fact]
	public void FailAdFallsBackFromHeyzapToUnityAdsToStartApp()
	{
		Level(0);
		var timer = Script<MyTimer>();
		HZInterstitialAd.available = false;
		int unity = Advertisement.shown, startApp = StartApp.StartAppWrapper.adsShown;
		// Shortening myCoolTimer to 0.01 brings the fail within a 0.1 second wait; with Heyzap
		// unavailable a Unity ad shows instead.
		timer.myCoolTimer = 0.01f;
		Do("wait 0.1");
		Assert.Equal(unity + 1, Advertisement.shown);
		Level(0);
		// With Unity ads not ready either, StartApp shows the ad.
		HZInterstitialAd.available = Advertisement.ready = false;
		Script<MyTimer>().myCoolTimer = 0.01f;
		Do("wait 0.1");
		Assert.Equal(startApp + 1, StartApp.StartAppWrapper.adsShown);
		// With ADSUNLOCK stored the fail panel still comes, but without a Heyzap ad.
		Level(0, ("ADSUNLOCK", 1));
		Script<MyTimer>().myCoolTimer = 0.01f;
		int heyzap = HZInterstitialAd.shown;
		Do("wait 0.1");
		Assert.True(Shown("fail_Panel"));
		Assert.Equal(heyzap, HZInterstitialAd.shown);
	}

	/// <summary>
	/// Pause freezes time, swaps Game for panel3 and shows one Unity ad; a second pause in that run
	/// shows none. Restart reloads Gameplay at normal speed, and MainMenu opens Main with the ads
	/// banner.
	/// </summary>
	[Fact]
	public void PauseFreezesWithOneAdAndItsButtonsDoWhatTheySay()
	{
		Level(0);
		int unity = Advertisement.shown;
		Do("Pause");
		Assert.True(Shown("pausePanel") && Time.timeScale == 0 && Banner("panel3") && !Banner("Game"));
		Assert.Equal(unity + 1, Advertisement.shown);
		Do("Resume");
		Assert.True(!Shown("pausePanel") && Time.timeScale == 1 && Banner("Game") && !Banner("panel3"));
		Do("Pause");
		Assert.Equal(unity + 1, Advertisement.shown);
		Do("Restart");
		Assert.True(Host.scene == "Gameplay" && !Shown("pausePanel") && Time.timeScale == 1);
		Do("Pause", "MainMenu");
		Assert.True(Host.scene == "Main" && Time.timeScale == 1 && Banner("ads"));
	}

	/// <summary>
	/// The Unity ad shown on pause uses up the level's ad: finishing LevelStart 6 afterwards shows
	/// no Unity or Heyzap ad.
	/// </summary>
	[Fact]
	public void PausingFirstUsesUpTheLevelEndAd()
	{
		Level(6);
		Do("Pause", "Resume");
		int unity = Advertisement.shown, heyzap = HZInterstitialAd.shown;
		Stop();
		Stop();
		Assert.True(Shown("completePanel"));
		Assert.Equal((unity, heyzap), (Advertisement.shown, HZInterstitialAd.shown));
	}

	/// <summary>
	/// Restarting mid-stop clears complete and openClicked, hides the door button and sets reach
	/// back to 0.
	/// </summary>
	[Fact]
	public void RestartClearsTheDoorAndCompleteFlags()
	{
		Level(6);
		Stop();
		Do("drive");
		Do("Pause", "Restart");
		Assert.False(GameManager.complete || GameManager.openClicked || Shown("doorOpen"));
		Assert.Equal(0, LevelManager.reach);
	}

	[Fact]
	public void CarsDriveTheirPointsAndStopForEightSecondsWhenTheRayHitsTheBus()
	{
		Level(0);
		var car = Find("Car1");
		var from = car.transform.position;
		Do("wait 1");
		// Car1 covers 4.5 to 6 units of z in its first second.
		Assert.InRange(car.transform.position.z - from.z, 4.5f, 6f);
		// Driving puts the bus in the car's ray: WayPoints turns off, the car holds for six
		// seconds and moves again by eight.
		Do("drive");
		var held = car.transform.position;
		Assert.False(car.GetComponent<WayPoints>().enabled);
		Do("wait 6");
		Assert.Equal(held, car.transform.position);
		Do("wait 2");
		Assert.True(car.GetComponent<WayPoints>().enabled);
		// Nine seconds on, the car moves toward lower z along its points.
		Do("wait 9");
		float z = car.transform.position.z;
		Do("wait 1");
		Assert.True(car.transform.position.z < z);
		// The bus stands in the ray: the cars stay held, with one pause at a time.
		Bus.transform.position = new Vector3(0, 0, 15);
		Do("wait 10");
		Assert.False(car.GetComponent<WayPoints>().enabled);
	}

	/// <summary>
	/// The parent's agent has no destination while the door is shut and gets the Gate position once
	/// it opens.
	/// </summary>
	[Fact]
	public void ParentHeadsForTheGateOnceTheDoorOpens()
	{
		Level(0);
		var agent = Find("Parent").GetComponent<NavMeshAgent>();
		Do("drive");
		Assert.Null(agent.destination);
		Do("doorOpen");
		Assert.Equal(Find("Gate").transform.position, agent.destination);
	}

	/// <summary>
	/// Road's texture offset runs at −0.5 times Time.time and Road1's at +0.5, checked to three
	/// decimals.
	/// </summary>
	[Fact]
	public void RoadLinesScrollBothWays()
	{
		Level(0);
		Do("wait 2");
		Assert.Equal(-Time.time * 0.5f, Find("Road").GetComponent<Renderer>().material.mainTextureOffset.x, 3);
		Assert.Equal(Time.time * 0.5f, Find("Road1").GetComponent<Renderer>().material.mainTextureOffset.x, 3);
	}

	/// <summary>
	/// Share, on the complete panel, writes image.png under persistentDataPath and starts an
	/// Android send intent carrying that file as its stream.
	/// </summary>
	[Fact]
	public void ShareSavesTheScreenAsPngAndSendsIt()
	{
		Level(6);
		Stop();
		Stop();
		AndroidJavaObject.lastStarted = null;
		Do("Share");
		var intent = AndroidJavaObject.lastStarted;
		Assert.Equal("android.content.Intent", intent.className);
		Assert.Contains(intent.calls, c => (string)c[0] == "setAction" && (string)((object[])c[1])[0] == "ACTION_SEND");
		var stream = (object[])intent.calls.Single(c => (string)c[0] == "putExtra" && (string)((object[])c[1])[0] == "EXTRA_STREAM")[1];
		// The stream extra's second argument is a Java object whose first recorded call has the
		// file address as its first argument.
		string file = (string)((object[])((AndroidJavaObject)stream[1]).calls[0][1])[0];
		Assert.Equal("file://" + Path.Combine(Application.persistentDataPath, "image.png"), file);
		var png = File.ReadAllBytes(file.Substring("file://".Length));
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
		// A PNG opens with an 8-byte signature and IHDR's 4-byte length and 4-byte type, so bytes
		// 16 to 19 hold the width, big-endian; 00 00 04 38 reads as 1080.
		Assert.Equal(Screen.width, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
	}

	/// <summary>
	/// Hint is still shown at 4.8 seconds and gone at 5, while Arrow stays shown after it.
	/// </summary>
	[Fact]
	public void HintGoesAfterItsTimeAndLeavesItsChild()
	{
		Level(0);
		Do("wait 4.8");
		Assert.True(Shown("Hint"));
		Do("wait 0.2");
		Assert.False(Shown("Hint"));
		Assert.True(Shown("Arrow"));
	}
}
