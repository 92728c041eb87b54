// The game's jobs (PLAN.md 5 to 14) through the example's game scene, and the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Program;

/// <summary>
/// Each test builds its own game scene through StartGame and writes prefs to a temp file of its
/// own. The engine state is static, so the constructor and Dispose reset what one test could leave
/// for the next: the random seed, reachability, input, time scale, the shared materials and
/// colours, and the social records.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// A new GUID for each test instance means prefs saved by one test are never read back by
	/// another; Dispose deletes the file.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "game-prefs-" + Guid.NewGuid() + ".txt");
	CameraMove player;
	ScoreManager score;
	levelManager level;
	PlayerColl ship;

	public GameTests()
	{
		// Without a seed, a random mine's near-miss zone can stand between a tap and the barrier it aims at.
		UnityEngine.Random.InitState(7);
		// With these defaults StartGame gives a game with no step-by-step intro and no ad. The
		// intro test sets isFirstTime to false and the ad test sets gamesPlayed to 3 before they
		// start.
		IntroManager.isFirstTime = true;
		GameManager.gamesPlayed = 1;
		// Connect succeeds by default; InGameSettingsAndConnect switches to NotReachable itself to
		// get "Can't connect".
		Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// These records are static and would collect across tests; clearing them lets checks such
		// as the missing Accidentless entry or IAmBlind at 100 see only this test's game.
		Social.achievements.Clear();
		Social.leaderboards.Clear();
	}

	public void Dispose()
	{
		Application.reachability = null;
		Input.keys.Clear();
		// (0, 0, -1) is the level posture that "tilt 0 0 -1" returns to; a test that ends tilted
		// would steer the next one.
		Input.acceleration = new Vector3(0, 0, -1);
		// A near miss sets the time scale to a third, so a test that ends mid-slow would leave the
		// next one running slowly.
		Time.timeScale = 1;
		// The Visual toggle puts the Outlined shader on these shared materials, and the colour
		// cycle tints tile and gem, so both are put back.
		Assets.ship.shader = Assets.mine.shader = Assets.standard;
		Assets.tile.color = Assets.gem.color = Color.white;
		File.Delete(prefs);
	}

	// A game of a run whose intro event is over, unless veryFirst.
	void StartGame(bool veryFirst = false)
	{
		Program.Start(prefs);
		// The flag is set after Start has read the prefs file and before the game scene loads, so
		// the scene sees it. TheVeryFirstGame test leaves it unset and expects the game to write 1
		// by itself.
		if (!veryFirst) PlayerPrefs.SetInt("veryFirstTime", 1);
		Engine.LoadScene(1);
		// Two frames let the new scene's objects start up before their handles are looked up.
		Program.Frames(2);
		// These handles belong to this scene. A later StartGame refreshes them, but a reload by
		// PlayAgain or Engine.LoadScene leaves them on the old objects.
		player = Find<CameraMove>();
		score = Find<ScoreManager>();
		level = Find<levelManager>();
		ship = Find<PlayerColl>();
	}

	/// <summary>
	/// Object.FindObjectOfType returns the first live object of type T, or null if there is none.
	/// </summary>
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
	/// <summary>
	/// The clone faces the way the main camera faces.
	/// </summary>
	static GameObject Make(GameObject prefab, Vector3 at) { return Object.Instantiate(prefab, at, Camera.main.transform.rotation); }
	/// <summary>
	/// GameObject.Find only returns active objects, so a hidden panel counts as not shown, the same
	/// as a destroyed one.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	static string Says(string name) { return Named<Text>(name).text; }
	/// <summary>
	/// Commands run in the order given, and their output is dropped.
	/// </summary>
	static void Run(params string[] commands) { foreach (string c in commands) Program.Run(c); }

	// A shield on a full fuel ring, and no slowing, so that random mines cannot disturb a long flight.
	void Shield()
	{
		// The chained assignment sets both RecenlySlowed and shield to true.
		ship.shield = Find<TimeManager>().RecenlySlowed = true;
		player.shiledCounter = 1e6f;
	}

	// A mine on the ship's way, the given offset aside.
	GameObject Place(GameObject prefab = null, Vector3 aside = default(Vector3))
	{
		// The spot is the ship's position plus 2 units along the camera's forward axis plus aside.
		// With aside zero the mine is hit head on; with ship.rotation * (3.5, 0, 0) it sits 3.5
		// units to the side, the near miss in GemsScoreNearMissesSlowTimeMinesHit. A null prefab
		// falls back to mine1.
		return Make(prefab ?? Find<NewSpawn>().mine1, ship.transform.position + player.transform.forward * 2 + aside);
	}

	// Brings the gate laid ahead onto the ship, as if flown through.
	void PassGate()
	{
		// RunEvent calls this once for the start gate and once for the end gate. Each call moves
		// the first levelInfo found.
		Transform gate = Find<levelInfo>().transform;
		gate.parent = ship.transform;
		gate.localPosition = Vector3.zero;
		// Two frames give the game time to react to the gate sitting on the ship.
		Program.Frames(2);
	}

	// How long the camera's frame-to-frame steps swing over ten frames: the broken screen shakes it.
	float Shaking()
	{
		Transform cam = Camera.main.transform;
		// step is the camera's move over the last frame. swing adds up how much each step differs
		// from the one before. Steady flight, such as (0, 0, 1) every frame, adds 0. A sideways
		// jitter of ±0.5 adds about 1 per frame, so nine differences come to about 9.
		Vector3 at = cam.position, step = Vector3.zero;
		float swing = 0;
		for (int i = 0; i < 10; i++)
		{
			Program.Frames(1);
			// The first step is measured from the position taken before the loop and has no
			// earlier step to compare with, so it is skipped.
			if (i > 0) swing += (cam.position - at - step).magnitude;
			step = cam.position - at;
			at = cam.position;
		}
		return swing;
	}

	// What shows that each event is over, a second after its end gate.
	Dictionary<string, Func<bool>> Over()
	{
		var spawner = Find<NewSpawn>();
		var tunnel = Find<newProceduralmeshMaking>();
		var barriers = Find<BarrierManager>();
		var lights = Find<LightAndEffects>();
		return new Dictionary<string, Func<bool>> {
			["IntroEvent"] = () => !score.isVeryIntro,
			["DarknessEvent"] = () => !spawner.Dust.GetComponent<Light>().enabled && !lights.InvokeToggle,
			["BigMinesEvent"] = () => !spawner.spawnBigMines && !lights.InvokeToggle,
			["NoTunelEvent"] = () => !tunnel.NoTunel,
			["BarriersEvent"] = () => !barriers.doBarriers,
			["PipesEvent"] = () => !barriers.doWeb,
			["InverseEvent"] = () => ship.GetComponent<rotatonMove>().inversion == 1,
			["FogEvent"] = () => { Run("wait 4"); return RenderSettings.fogStartDistance == 0; },
			["EpilepsiaEvent"] = () => Social.achievements.TryGetValue("IAmBlind", out double blind) && blind == 100 && !lights.InvokeToggle,
			["SinoTunelEvent"] = () => Math.Abs(tunnel._trueOmega.x) < 15,
			["OutlineEvent"] = () => !Program.Show().Contains("effect EdgeDetect"),
			["BrokenScreenEvent"] = () => Shaking() < 1,
		};
	}

	/// <summary>
	/// RunEvent leaves only this event in LevelList, so StartOfEvent can only start this one. It
	/// passes the start gate, checks during after 1.5 s, passes the end gate once 2 s (the
	/// eventTime) have gone, and a second later checks after, or the Over check for that name.
	/// </summary>
	void RunEvent(string name, Func<bool> during, Func<bool> after = null)
	{
		level.eventTime = 2;
		level.LevelList.Clear();
		level.LevelList.Add(name);
		level.StartOfEvent();
		Program.Frames(1);
		PassGate();
		Run("wait 1.5");
		Assert.True(during(), name + " applied");
		Run("wait 0.5");
		PassGate();
		Run("wait 1");
		Assert.True((after ?? Over()[name])(), name + " undone");
	}

	/// <summary>
	/// While the intro runs the camera mover is off. Each Next click must reveal the next item
	/// (fuel label, arrows, a gem, a mine) within 1.5 s. A sideways tilt of 0.4 s then has to steer
	/// round the mine, which is still there afterwards with no pump panel. The last Next must hide
	/// the intro and switch on flight, scoring and the level.
	/// </summary>
	[Fact]
	public void FirstGameOfARunTakesTheIntroStepByStep()
	{
		IntroManager.isFirstTime = false;
		StartGame();
		Assert.False(player.enabled);
		foreach (string shown in new[] { "fuelLabel", "arrows", "gem(Clone)", "mine(Clone)" })
		{
			Run("click Next", "wait 1.5");
			Assert.True(Shown(shown), shown);
		}
		Run("click Next", "tilt 0.3 0 -1", "wait 0.4", "tilt 0 0 -1", "wait 6");
		Assert.Equal("Tilt forward to boost. Good luck!", Says("introInfo"));
		Assert.True(Shown("mine(Clone)") && !Shown("pumpPanel"), "the mine was dodged");
		Run("click Next", "wait 0.1");
		Assert.True(!Shown("introPanel") && Shown("score") && player.enabled && score.enabled && level.enabled);
	}

	/// <summary>
	/// With gamesPlayed at 3, only the second load of the game scene is captured, and it must print
	/// "Ad shown".
	/// </summary>
	[Fact]
	public void LaterGamesSkipTheIntroEveryFourthShowsAnAd()
	{
		GameManager.gamesPlayed = 3;
		StartGame();
		Assert.True(!Shown("introPanel") && player.enabled);
		Assert.Contains("Ad shown", Capture.Printed(() => { Engine.LoadScene(1); Program.Frames(1); }));
	}

	/// <summary>
	/// The shield keeps random mines from ending the flight. After 15 s the first segment must be
	/// gone: Unity's == treats a destroyed object as null. More than 900 units in 15 s is an
	/// average over 60 units a second.
	/// </summary>
	[Fact]
	public void FlightFollowsTheTunnelScoresAndSpeedsUp()
	{
		StartGame();
		Shield();
		var tunnel = Find<newProceduralmeshMaking>();
		Transform first = tunnel.mySegmentsList[0];
		Vector3 start = player.transform.position;
		Run("wait 15");
		Assert.True(first == null && tunnel.mySegmentsList.Count > 10, "passed segments go, new ones come");
		Assert.True(tunnel.positions.Count > 20 && Vector3.Distance(start, player.transform.position) > 900);
		Assert.True(score.myScore > 50 && player.speed > 65);
	}

	/// <summary>
	/// After 3 s of level flight boost is 1.36. rest is the score from 3 s unboosted, since the
	/// tilt comes after that wait, and 3 boosted seconds must score more than twice as much. At
	/// boost 2.08 the emission rate is 2.08² × 15 ≈ 64.90 and the engine pitch is 1.2 × √2.08 ≈
	/// 1.731. Holding w gives a boost of 2, and releasing it gives 1.
	/// </summary>
	[Fact]
	public void TiltingForwardBoosts()
	{
		StartGame();
		Shield();
		Run("wait 3");
		Assert.Equal(1.36f, player.boost, 3);
		int before = score.myScore;
		Run("wait 3", "tilt 0 0.2 -1");
		int rest = score.myScore - before;
		before = score.myScore;
		Run("wait 3");
		Assert.True(score.myScore - before > 2 * rest, "boosted waypoints score double and come faster");
		Assert.Contains("effect MotionBlur blurAmount 0.4", Program.Show());
		Assert.Equal(2.08f * 2.08f * 15, player.myParticles.emissionRate, 2);
		Assert.Equal(1.2f * Mathf.Sqrt(2.08f), player.myEngingeSound.pitch, 3);
		Run("tilt 0 -0.2 -1", "wait 0.1");
		Assert.Equal(0, player.myParticles.emissionRate);
		Run("hold w", "wait 1");
		Assert.Equal(2f, player.boost, 3);
		Run("release w", "wait 0.1");
		Assert.Equal(1f, player.boost, 3);
	}

	/// <summary>
	/// Turn takes the ship's angle round the tunnel axis, measured from straight below (Atan2(x,
	/// -y)), and returns how far it moves in 0.5 s. The same tilt must turn at least 0.3 rad, and
	/// after InverseEvent the same amount the other way, to one decimal.
	/// </summary>
	[Fact]
	public void TiltSteersTheOtherWayInTheInverseEvent()
	{
		StartGame();
		Transform t = ship.transform;
		float Turn() { double a = Math.Atan2(t.localPosition.x, -t.localPosition.y); Run("wait 0.5"); return (float)(Math.Atan2(t.localPosition.x, -t.localPosition.y) - a); }
		Run("tilt 0.1 0 -1");
		float turned = Turn();
		Assert.True(Math.Abs(turned) > 0.3f);
		level.InverseEvent();
		Assert.Equal(-turned, Turn(), 1);
	}

	/// <summary>
	/// Touching the gem prefab destroys it, adds at least 20 points and saves one more unit of
	/// cash. A mine 3.5 units aside slows time to a third and sets DodgeMaster to 100; 2 s later
	/// time is back to 1 and niceText shows one of slowTextArray. A mine dead ahead brings up the
	/// pump panel and stars with a "boom".
	/// </summary>
	[Fact]
	public void GemsScoreNearMissesSlowTimeMinesHit()
	{
		StartGame();
		Run("wait 3");
		int points = score.myScore, cash = score.cash;
		GameObject gem = Place(Find<NewSpawn>().Dust);
		Program.Frames(1);
		Assert.True(gem == null && score.myScore >= points + 20 && PlayerPrefs.GetInt("cash") == cash + 1);
		Assert.Contains("audioPlayer(Clone) (good)", Program.Show());
		Place(null, ship.transform.rotation * new Vector3(3.5f, 0, 0));
		Program.Frames(1);
		// 1/3f is not exact, so the time scale is compared within 1e-3.
		Assert.True(Math.Abs(Time.timeScale - 1 / 3f) < 1e-3 && Social.achievements["DodgeMaster"] == 100);
		Run("wait 2");
		Assert.True(Time.timeScale == 1 && Array.IndexOf(Find<SwaqManager>().slowTextArray, Says("niceText")) >= 0);
		Place();
		Program.Frames(2);
		Assert.True(Shown("pumpPanel") && Shown("stars"));
		Assert.Contains("boom", Program.Show());
	}

	/// <summary>
	/// Holding a forward tilt for 5 s must raise the shield, which destroys a mine without a crash.
	/// Tilting back for 10 s must empty the fuel ring and drop the shield.
	/// </summary>
	[Fact]
	public void BoostChargesAShieldThatSmashesMinesUntilFuelDrains()
	{
		StartGame();
		Run("wait 2.5", "tilt 0 0.2 -1", "wait 5");
		Assert.True(Shown("shield") && ship.shield);
		Assert.Contains("shieldIn", Program.Show());
		GameObject mine = Place();
		Program.Frames(1);
		Assert.True(mine == null && !Shown("pumpPanel"));
		Run("tilt 0 -0.2 -1", "wait 10");
		Assert.True(!Shown("shield") && Named<Image>("fuelRing").fillAmount == 0);
		Assert.Contains("shieldOut", Program.Show());
	}

	[Fact]
	public void PumpingTheRingTwiceResumesWithAShieldAnd40()
	{
		StartGame();
		Run("wait 3");
		Place();
		Run("wait 1.5");
		Assert.True(Shown("pumpPanel") && !player.enabled);
		int points = score.myScore;
		// The taps stop as soon as the panel hides; the limit of 200 keeps a panel that never
		// hides from looping forever.
		for (int i = 0; i < 200 && Shown("pumpPanel"); i++) Run("tap 400 240");
		Run("wait 0.1");
		// A pumped resume gives exactly 40 points plus a shield. The 30 s shielded flight that
		// follows must not earn Accidentless, because this game had a crash.
		Assert.True(!Shown("pumpPanel") && player.enabled && ship.shield && score.myScore == points + 40);
		Shield();
		Run("wait 30");
		Assert.False(Social.achievements.ContainsKey("Accidentless"), "a crash stops Accidentless");
	}

	/// <summary>
	/// After a crash the pump panel gives way to the lose panel within 5 s, with a full time bar.
	/// WatchAd resumes the game with a shield and 200 points. A second crash goes straight to the
	/// lose panel with no WatchAd. PlayAgain builds a new GameManager, and the leaderboard must
	/// then hold the score from the lost game.
	/// </summary>
	[Fact]
	public void LosingCountsDownReportsTheScoreAndAnAdResumesOnce()
	{
		StartGame();
		Run("wait 3");
		Place();
		Run("wait 5");
		Assert.True(Shown("losePanel") && !Shown("pumpPanel"));
		Assert.Contains("ui timeBar: image fill 1 alpha 1.00 width 560", Program.Show());
		int points = score.myScore;
		Run("click WatchAd", "wait 0.1");
		Assert.True(!Shown("losePanel") && player.enabled && ship.shield && score.myScore == points + 200);
		// Both are cleared so that the next mine crashes the ship instead of being smashed.
		ship.shield = false;
		player.shiledCounter = 0;
		Place();
		Program.Frames(1);
		Assert.True(Shown("losePanel") && !Shown("pumpPanel") && !Shown("WatchAd"));
		points = score.myScore;
		var game = Find<GameManager>();
		Run("click PlayAgain", "wait 2");
		Assert.True(Find<GameManager>() != game && Application.loadedLevelName == "game");
		Run("click Pause", "click PauseMenu", "wait 2", "click Social");
		Assert.Contains(GoogleServicesManager.leaderboardId + " " + points, Capture.Printed(() => Run("click Leaderboard")));
	}

	[Fact]
	public void TheVeryFirstGameRunsTheIntroEventThenEachEventEndsAtItsOwnGateAndFirstPays()
	{
		StartGame(veryFirst: true);
		Shield();
		Run("hold w");
		Dictionary<string, Func<bool>> over = Over();
		string inside = null, title = "";
		int cash = 0, left = 0;
		// The loop allows 18 000 frames and stops after three events have ended. Holding w keeps
		// the ship boosted so gates come sooner.
		for (int frame = 0; frame < 60 * 300 && left < 3; frame++)
		{
			Program.Frames(1);
			// title keeps the last text seen, so a change marks a gate. The first change after
			// leaving an event is its entry; the next is its end, where the "+500 gems" or "+250
			// gems" text is read back into title.
			if (Says("eventTitle") == title) continue;
			if (inside == null)
			{
				inside = title = Says("eventTitle");
				Program.Frames(1);
				cash = score.cash;
				// Only the first event is entered while isVeryIntro is still on.
				Assert.True(over.ContainsKey(inside) && Shown("infoButton") && score.isVeryIntro == (left == 0), inside + " entered");
				continue;
			}
			Run("wait 1");
			title = Says("eventTitle");
			Assert.Equal(left == 0 ? "+500 gems" : "+250 gems", title);
			// The check uses >= because gems picked up in flight can add cash as well. The first
			// event pays 500, later ones 250, and each leaves its pref at 2.
			Assert.True(score.cash >= cash + (left == 0 ? 500 : 250) && PlayerPrefs.GetInt(inside) == 2, inside + " paid at its own end gate");
			Assert.True(over[inside](), inside + " undone");
			inside = null;
			left++;
		}
		Assert.Equal(3, left);
		Assert.Equal(1, PlayerPrefs.GetInt("veryFirstTime"));
		Run("click Pause", "click PauseMenu", "wait 2", "click Social");
		Assert.Contains("Intro 100%", Capture.Printed(() => Run("click Achievements")));
	}

	[Fact]
	public void EachEventIsAppliedAtItsStartGateUndoneAtItsEnd()
	{
		StartGame();
		Shield();
		// Stopping the scheduled StartOfEvent and pushing noEventTime to 1000 means only RunEvent
		// starts events.
		level.CancelInvoke("StartOfEvent");
		level.noEventTime = 1000;
		var spawner = Find<NewSpawn>();
		var tunnel = Find<newProceduralmeshMaking>();
		Camera cam = Camera.main;
		var turn = ship.GetComponent<rotatonMove>();
		Color fog = RenderSettings.fogColor;
		// The lambda also writes the current fog colour into fog, so r + g + b is summed from one
		// read.
		RunEvent("DarknessEvent", () => RenderSettings.fog && (fog = RenderSettings.fogColor).r + fog.g + fog.b < 0.3f && Program.Show().Contains("gem(Clone) (lit)"));
		RunEvent("BigMinesEvent", () => spawner.spawnBigMines && Shown("bigMine(Clone)"));
		RunEvent("NoTunelEvent", () => tunnel.NoTunel);
		// Breaks spawns the prefab 100 units ahead of the camera, runs the touch, and is true if
		// the object is gone: a tap at the centre for a barrier, a swipe across for a pipe.
		bool Breaks(GameObject prefab, string touch) { GameObject o = Make(prefab, cam.transform.position + cam.transform.forward * 100); Run(touch); return o == null; }
		RunEvent("BarriersEvent", () => Shown("barrier(Clone)") && Breaks(spawner.barrier, "tap 400 240"));
		RunEvent("PipesEvent", () => Shown("pipesHint") && Shown("pipe(Clone)") && Breaks(spawner.stick, "swipe 200 240 600 240"));
		RunEvent("InverseEvent", () => turn.inversion == -1);
		RunEvent("FogEvent", () => RenderSettings.fogStartDistance < -50);
		// Flash is the change in background colour over three frames; it must be non-zero while
		// the event runs.
		Color Flash() { Color c = cam.backgroundColor; Program.Frames(3); return c - cam.backgroundColor; }
		RunEvent("EpilepsiaEvent", () => Flash() != new Color(0, 0, 0, 0));
		RunEvent("SinoTunelEvent", () => Math.Abs(tunnel._trueOmega.x) == 45);
		RunEvent("OutlineEvent", () => Program.Show().Contains("effect EdgeDetect"));
		RunEvent("BrokenScreenEvent", () => Shaking() > 2);
		// The range holds after the eleven crash-free events above.
		Assert.InRange(Social.achievements["Accidentless"], 33.9, 34.1);
	}

	[Fact]
	public void InfoShowsTheEventTextAndOnlyTheFirstExitGives250()
	{
		StartGame();
		Shield();
		level.CancelInvoke("StartOfEvent");
		level.noEventTime = 1000;
		int cash = score.cash;
		// The first exit shows "+250 gems" and pays 250; the second exit of the same event shows
		// "Boring Again..." and cash stays at cash + 250.
		RunEvent("InverseEvent", () => Shown("infoButton"), () => Says("eventTitle") == "+250 gems" && score.cash == cash + 250);
		RunEvent("InverseEvent", () => true, () => Says("eventTitle") == "Boring Again..." && score.cash == cash + 250);
		level.EnteringEvent("FogEvent");
		Run("wait 0.1", "click infoButton");
		Assert.Equal("Mist in the air, be carefull!", Says("infoPanel"));
		// The info panel stops flight and hides its own button until InfoClose.
		Assert.False(player.enabled || Shown("infoButton"));
		Run("click InfoClose");
		Assert.True(!Shown("infoPanel") && player.enabled);
	}

	[Fact]
	public void PauseStopsTheGameAndResumeStartsItAgain()
	{
		StartGame();
		// Pause, then 2 s before the snapshot, so the next 3 s must change nothing: position,
		// score and waypoint count.
		Run("wait 3", "click Pause", "wait 2");
		Vector3 at = player.transform.position;
		int points = score.myScore, waypoints = Find<newProceduralmeshMaking>().positions.Count;
		Run("wait 3");
		Assert.Contains("ui panelBg: image fill 1 alpha 1.00", Program.Show());
		Assert.True(at == player.transform.position && points == score.myScore && waypoints == Find<newProceduralmeshMaking>().positions.Count);
		Run("click Resume", "wait 2");
		Assert.True(!Shown("pausePanel") && !Named<Image>("panelBg").enabled && at != player.transform.position && score.myScore > points);
		level.LevelList.RemoveAll(e => e != "BarriersEvent");
		level.StartOfEvent();
		// Pausing and resuming during a barriers-only event must still leave exactly two barriers
		// after 4.4 s. The \b keeps counts like x20 from matching.
		Run("wait 0.1", "click Pause", "click Resume", "wait 4.4");
		Assert.Matches(@"barrier\(Clone\) x2\b", Program.Show());
		Run("click Pause", "click PauseMenu", "wait 2");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void ColoursCycleSoundsPlayThemesSwapMusicOffIsSilent()
	{
		StartGame();
		Shield();
		Color background = Camera.main.backgroundColor, tile = Assets.tile.color;
		// 8 s of flight must change both the background colour and the shared tile colour.
		Run("wait 8");
		Assert.True(background != Camera.main.backgroundColor && tile != Assets.tile.color);
		level.EnteringEvent("InverseEvent");
		score.Good(1);
		Assert.Contains("playing: bgPlayer (eventTheme), player (engine), audioPlayer(Clone) (textIn), audioPlayer(Clone) (good)", Program.Show());
		Run("click Pause", "click Music");
		score.Good(1);
		Run("wait 1");
		// With Music off, nothing plays and no sound starts, not even the Good call's sound.
		Assert.Contains("playing: \nsounds started: \n", Program.Show().Replace("\r", ""));
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
	}

	[Fact]
	public void InGameSettingsAndConnect()
	{
		StartGame();
		Run("click Pause", "slide Sensitivity 2.5", "click Vibration", "click Visual", "click Bloom", "click Crease", "click Connect");
		string screen = Program.Show();
		Assert.True(ship.GetComponent<rotatonMove>().sensitivity == 2.5f && !screen.Contains("effect FastBloom") && !screen.Contains("effect Crease"));
		Assert.Contains("material ship: shader Outlined", screen);
		Assert.Contains("ui noInternet: text \"Succesfully connected :)\"", screen);
		// The reload must read back every setting changed from the pause menu.
		Engine.LoadScene(1);
		Run("wait 0.1", "click Pause");
		Assert.True(Named<Slider>("Sensitivity").value == 2.5f && !Named<Toggle>("Vibration").isOn && !Named<Toggle>("Visual").isOn && !Named<Toggle>("Bloom").isOn && !Named<Toggle>("Crease").isOn);
		Application.reachability = NetworkReachability.NotReachable;
		Run("click Connect");
		Assert.Equal("Can't connect", Says("noInternet"));
	}

	[Fact]
	public void AnEventDrawnLeavesTheListAndIsCountedOnce()
	{
		StartGame();
		// The list starts with 11 events, and each StartOfEvent removes the one it draws.
		// EventCounter lives in the same prefs across both StartGame calls, so the second game's
		// eleven draws reach 11, not 12.
		Assert.Equal(11, level.LevelList.Count);
		level.StartOfEvent();
		Assert.True(level.LevelList.Count == 10 && PlayerPrefs.GetInt("EventCounter") == 1);
		StartGame();
		for (int i = 0; i < 11; i++) level.StartOfEvent();
		Assert.True(level.LevelList.Count == 0 && PlayerPrefs.GetInt("EventCounter") == 11, "the event drawn in both games counts once");
	}
}
