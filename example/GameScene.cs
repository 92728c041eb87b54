// Scene 1 "game": the player flies down the tunnel the generator lays ahead, through the spawner's gems and mines, with events, resurrection and panels.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Game()
	{
		// The scene's render settings: linear fog from 0 to 300, its colour following the background's.
		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.01f;
		RenderSettings.fogStartDistance = 0;
		RenderSettings.fogEndDistance = 300;
		RenderSettings.fogColor = Color.black;

		// Sound first: its Start finds bgPlayer and makes the pool of players every other script plays through.
		AudioSource music = Sound(Obj("bgPlayer"), Assets.normalTheme, true, true);
		var sound = Obj<SoundManager>("soundManager");
		var audioPlayer = Obj("audioPlayer");
		audioPlayer.AddComponent<AudioSource>();
		sound.myAudioPlayer = Prefab(audioPlayer);
		sound.maxSoundsAtOnce = 6;
		sound.mainSoundVolume = 0.3f;
		sound.normalTheme = Assets.normalTheme;
		sound.eventTheme = Assets.eventTheme;
		sound.glassBreakSounds = new[] { Assets.glass1, Assets.glass2 };
		sound.whoopSounds = new[] { Assets.whoops };
		sound.titleGetInSounds = new[] { Assets.textIn };
		sound.powerUpsSounds = new[] { Assets.good };
		sound.badSounds = new[] { Assets.boom };
		sound.shiledIn = Assets.shieldIn;
		sound.shiledOut = Assets.shieldOut;

		// The player: the path follower at the tunnel's axis, 1800 behind its start (the intro's six steps of 300 bring it there);
		// the ship turns around the axis at the spawner's ring radius, 10 (the intro places its gem and mine 10 below the axis).
		var player = Obj<CameraMove>("player", null, new Vector3(0, 0, -1800));
		player.enabled = false;
		player.omega = 1;
		player.countsForShield = 60;
		player.myEngingeSound = sound.myEnginePlayer = Sound(player.gameObject, Assets.engine, true, true);
		var ship = Obj<rotatonMove>("ship", player.transform, new Vector3(0, -10, 0));
		ship.tag = "Player";
		Sphere(ship.gameObject, 1);
		ship.gameObject.AddComponent<Rigidbody>();
		var coll = ship.gameObject.AddComponent<PlayerColl>();
		var effects = ship.gameObject.AddComponent<EffectManager>();
		var model = Obj("model", ship.transform).transform;
		ship.myModel = model;
		GameObject[] models = { Obj("SkyReaver", model), Obj("StarHawk", model) };
		foreach (GameObject m in models)
		{
			m.AddComponent<MeshRenderer>().sharedMaterial = Assets.ship;
			m.SetActive(false);
		}
		var stars = Obj("stars", ship.transform);
		stars.transform.localScale = Vector3.zero;
		stars.SetActive(false);
		var shield = Obj("shield", ship.transform);
		shield.SetActive(false);
		player.myParticles = Obj<ParticleSystem>("exhaust", ship.transform);
		var cameraPoint = Obj("cameraPoint", player.transform, new Vector3(0, 3, 25));
		TextMesh scoreMesh = Obj<TextMesh>("scoreMesh", player.transform, new Vector3(0, 5, 20)), scoreMeshOutline = Obj<TextMesh>("scoreMeshOutline", player.transform, new Vector3(0, 5, 20));
		var phantom = Obj<modelPhantom>("shipPhantom", null, ship.transform.position);
		phantom.target = ship.transform;
		effects.myPlayerColl = coll;
		effects.myShield = shield;
		effects.mySoundManager = sound;
		effects.myCameraMove = player;
		player.myEffectsManager = effects;
		coll.mySoundManager = sound;

		// The camera follows a point ahead of the player (it lags some 40 behind that point), with the image effects on it.
		var cam = Obj<Camera>("Main Camera", null, new Vector3(0, 3, -1775));
		cam.tag = "MainCamera";
		cam.backgroundColor = Color.black;
		var follow = cam.gameObject.AddComponent<CameraSmoothFollow>();
		follow.target = player.transform;
		follow.target2 = cameraPoint.transform;
		follow._shakeFactor = 0.5f;
		var bloom = cam.gameObject.AddComponent<FastBloom>();
		var crease = cam.gameObject.AddComponent<Crease>();
		crease.intensity = 2;
		player.myMotionBlur = cam.gameObject.AddComponent<MotionBlur>();
		// Edge detection is off until the outline event turns it on, with the values its smoothing would reach.
		var edges = cam.gameObject.AddComponent<EdgeDetectEffectNormals>();
		edges.sensitivityDepth = 5;
		edges.edgesOnly = 0.95f;
		edges.sampleDist = 1;
		edges.enabled = false;

		var lights = Obj<LightAndEffects>("lightAndEffects");
		lights.cam = cam;
		lights.mylight = Obj<Light>("light");
		lights.myMaterial = Assets.tile;
		lights.gemMaterial = Assets.gem;
		lights.myColor = new[] { new Color(0.1f, 0.2f, 0.6f), new Color(0.6f, 0.1f, 0.4f), new Color(0.1f, 0.5f, 0.3f), new Color(0.7f, 0.4f, 0.1f) };

		// The obstacles the spawner and the intro place, each with the tag PlayerColl reads; a mine has a wider near-miss zone.
		var gem = Obj("gem");
		gem.tag = "Gem";
		Sphere(gem, 3);
		gem.AddComponent<MeshRenderer>().sharedMaterial = Assets.gem;
		gem.AddComponent<Light>().enabled = false;
		var mine = Obj("mine");
		mine.tag = "Mine";
		Sphere(mine, 1.5f);
		mine.AddComponent<MeshRenderer>().sharedMaterial = Assets.mine;
		var nearMiss = Obj("nearMiss", mine.transform);
		nearMiss.tag = "NearMiss";
		Sphere(nearMiss, 4);
		// A big mine sits at the axis and turns with the spawner; its spike reaches the ring.
		var bigMine = Obj("bigMine");
		bigMine.tag = "BigMine";
		bigMine.AddComponent<MeshRenderer>().sharedMaterial = Assets.mine;
		var spike = Obj("bigMineSpike", bigMine.transform, new Vector3(0, -10, 0));
		spike.tag = "BigMine";
		Sphere(spike, 3);
		// Barriers and pipes fill the tunnel: passed whole they hit, a tap or a swipe breaks them.
		var barrier = Obj("barrier");
		barrier.tag = "Barrier";
		Sphere(barrier, 10);
		var pipe = Obj("pipe");
		pipe.tag = "Pipe";
		Sphere(pipe, 10);
		var gate = Obj<levelInfo>("eventGate");
		Sphere(gate.gameObject, 12);
		var segment = Obj("segment");
		segment.AddComponent<MeshFilter>();
		segment.AddComponent<MeshRenderer>().sharedMaterial = Assets.tile;

		// The generator flies ahead laying a waypoint every frame, in slowed time too (GameManager divides ratio by maxGameSpeed / 50),
		// and a segment every eighth: the player takes at most a waypoint a frame, so it never runs out of them, however it boosts.
		// Its spawner (a child, at its centre) places the obstacles on a ring.
		var tunnel = Obj<newProceduralmeshMaking>("tunnelMaker");
		tunnel.enabled = false;
		tunnel.prefab = Prefab(segment);
		tunnel.parent = Obj("tunnel").transform;
		tunnel.numPoints = 12;
		tunnel.range = 14;
		tunnel.ratio = 0.012f;
		tunnel.addEvery = 7;
		tunnel.combineEvery = 5;
		tunnel.myAudio = music;
		player.myRotPath = tunnel;
		var spawner = Obj<NewSpawn>("spawner", tunnel.transform);
		Obj("spawnPoint", spawner.transform, new Vector3(0, -10, 0));
		spawner.Spawner = Prefab(Obj("spawnPoint"));
		spawner.Dust = Prefab(gem);
		spawner.mine1 = Prefab(mine);
		spawner.mineBig1 = Prefab(bigMine);
		spawner.barrier = Prefab(barrier);
		spawner.stick = Prefab(pipe);
		spawner.universalParent = Prefab(Obj("pipes"));
		spawner.ratio = 1.25f;
		spawner.spinSpeed = 150;
		spawner.spawnNumPoints = 1;
		tunnel.mySpawner = spawner;

		// The UI.
		var canvas = Obj("Canvas").transform;
		var vintage = Picture("vintage", canvas, 0.6f);
		var scoreLabel = Label("score", canvas, "0");
		scoreLabel.gameObject.SetActive(false);
		var fuel = Obj("fuel", canvas);
		Label("fuelLabel", fuel.transform, "Fuel");
		Image fuelRing = Picture("fuelRing", fuel.transform), fuelBar = Picture("fuelBar", fuel.transform);
		fuelRing.fillAmount = fuelBar.fillAmount = 0;
		fuel.SetActive(false);
		var title = Label("eventTitle", canvas);
		var titleText = title.gameObject.AddComponent<FlippingText>();
		titleText.myText = title;
		titleText.myAnimator = title.gameObject.AddComponent<Animator>();
		var niceLabel = Label("niceText", canvas);
		var nice = niceLabel.gameObject.AddComponent<NiceText>();
		nice.myText = niceLabel;
		nice.myAnimator = niceLabel.gameObject.AddComponent<Animator>();
		nice.animatorCount = 3;
		nice.myMusicManager = sound;
		var pipesHint = Label("pipesHint", canvas, "Slide your finger across the pipes to break them!").gameObject;
		pipesHint.SetActive(false);
		Image panelBg = Picture("panelBg", canvas, 0), deadBg = Picture("deadBg", canvas, 0);
		panelBg.enabled = deadBg.enabled = false;
		deadBg.color = new Color(0.5f, 0, 0, 0);

		// The managers.
		var score = Obj<ScoreManager>("scoreManager");
		score.enabled = false;
		var time = Obj<TimeManager>("timeManager");
		var swaq = Obj<SwaqManager>("swaqManager");
		var res = Obj<resurectManager>("resurectManager");
		var panels = Obj<PanelManager>("panelManager");
		var level = Obj<levelManager>("levelManager");
		level.enabled = false;
		var barriers = Obj<BarrierManager>("barrierManager");
		var achiev = Obj<AchievManager>("achievManager");
		var ads = Obj<AddsManager>("addsManager");
		var fade = Obj<SmoothChangeScene>("sceneChanger");
		var game = Obj<GameManager>("gameManager");
		var intro = Obj<IntroManager>("introManager");
		var interpreter = Obj<bestIntepretor>("interpreter");

		player.myScoreManager = coll.myScoreManager = level.myScoreManager = game.myScoreManager = panels.myScoreManger = res.myScoreManager = score;
		coll.myTimeManager = time;

		score.procMesh = tunnel;
		score.mySoundManager = sound;
		score.myCameraMove = player;
		score.scoreCounterRatio = 0.1f;
		score.FuelLeakSpeed = score.currFuelLeakSpeed = 0.2f;
		score.model = model;
		score.stars = stars;
		score.lblScore = scoreLabel;
		score.fuelRing = fuelRing;
		score.fuelLevel = fuelBar;
		score.TextMeshScore = scoreMesh;
		score.TextMeshScoreOutline = scoreMeshOutline;
		score.myResurectManager = res;
		score.myAchievManager = achiev;

		time.myAudio = music;
		time.myVintageBG = vintage;
		time.mySwagManaager = swaq;
		time.myAchievManager = achiev;
		swaq.myNiceText = nice;
		swaq.slowTextArray = new[] { "So close!", "Close one!", "That was close!" };
		swaq.niceTextArray = new[] { "Nice", "Great", "Awesome" };
		swaq.strangeTextArray = new[] { "Strange...", "Weird!" };

		// Resurrection: the pump panel (taps fill the leaking ring) and the lose panel (a time bar, an ad, menu or play again).
		res.PumpItPanel = Picture("pumpPanel", canvas, 0.5f).gameObject;
		Label("pumpInfo", res.PumpItPanel.transform, "Tap fast to pump the fuel!");
		res.myPowerRing = Picture("powerRing", res.PumpItPanel.transform);
		res.myTapLabel = Label("taps", res.PumpItPanel.transform, "0");
		res.PumpItPanel.SetActive(false);
		res.TrueLoseItPanel = Picture("losePanel", canvas, 0.5f).gameObject;
		Label("loseInfo", res.TrueLoseItPanel.transform, "You crashed!");
		res.TimeBar = Picture("timeBar", res.TrueLoseItPanel.transform);
		res.TimeBar.rectTransform.sizeDelta = new Vector2(800, 20);
		res.watchAdButton = Press("WatchAd", res.TrueLoseItPanel.transform, res.WatchAdd).gameObject;
		res.watchAdInfo = Label("watchAdInfo", res.TrueLoseItPanel.transform, "Watch an ad to fly on");
		Press("LoseMenu", res.TrueLoseItPanel.transform, game.Menu);
		Press("PlayAgain", res.TrueLoseItPanel.transform, game.Play);
		res.TrueLoseItPanel.SetActive(false);
		res.fuelTapAdd = 2;
		res.needPower = 10;
		res.powerLeak = 0.5f;
		res.TimeCountDown = 10;
		res.myPanelManager = panels;
		res.myEffectManager = effects;
		res.myAddsManager = ads;

		panels._myBgImage = panelBg;
		panels._myDeadImage = deadBg;
		panels.TrueLoseItPanel = res.TrueLoseItPanel;
		panels.TimeBar = res.TimeBar;
		panels.TimeCountDown = res.TimeCountDown;
		panels.myInterpretor = interpreter;
		panels.myLightScript = lights;
		panels.mySpawnScript = spawner;
		panels.myRotationMove = ship;
		panels.myPlayerColl = coll;
		panels.myMeshGenerator = tunnel;
		panels.myPlayerMove = player;
		panels.myLevelManager = level;
		panels.myAudio = music;
		panels.myEngingeAudio = player.myEngingeSound;

		// Events: drawn in turn, each between a start and an end gate laid at the spawner.
		level.mySpawner = spawner;
		level.myPlayerFollowMove = player;
		level.myPlayerRotMove = ship;
		level.myMeshGenereting = tunnel;
		level.myLightScript = lights;
		level.myBarrierManager = barriers;
		level.mySoundManager = sound;
		level.myAchievManager = achiev;
		level.myCrease = crease;
		level.myMat = Assets.tile;
		level.myShaders = new[] { Assets.outlined };
		level.myEdgeDetection = edges;
		level.myOutlinedMaterials = new[] { Assets.ship, Assets.mine };
		level.myGem = spawner.Dust;
		level.LevelTimeInSec = 60;
		level.mySpawnerController = spawner.gameObject;
		level.myEventController = Prefab(gate.gameObject);
		level.myFlippingText = titleText;
		level.myFlippingTextAnimator = titleText.myAnimator;
		level.myLevelText = title;
		level.myCameraRotating = follow;
		// The calm between events outlasts the ride from the spawner, where the gates are laid, to the player (5 s boosting, up to
		// 16 s at rest), so an event's end gate is passed before the next event is drawn.
		level.noEventTime = 20;
		level.eventTime = 10;
		level.myBlackColor = Color.black;
		level.myPanelManager = panels;
		var info = Label("infoButton", canvas, "Info");
		level.myInfoButton = info.gameObject.AddComponent<FlippingText>();
		level.myInfoButton.myText = info;
		level.myInfoButton.myAnimator = info.gameObject.AddComponent<Animator>();
		info.gameObject.AddComponent<Button>().onClick.AddListener(level.ShowInfo);
		info.gameObject.SetActive(false);
		level.myInfoPanel = Label("infoPanel", canvas).gameObject;
		Press("InfoClose", level.myInfoPanel.transform, level.HideInfo);
		level.myInfoPanel.SetActive(false);

		barriers.pipesIntro = pipesHint;
		barriers.introTime = 3;
		barriers.mySoundManager = sound;

		fade.myAudio = music;
		fade.myDarkImage = Picture("dark", canvas, 1);

		// The game: the player's speed from 60 up to 84 over a minute along the curve, the generator's 120; the chosen ship; the pause
		// panel with the in-game settings.
		game.mySpawner = spawner;
		game.myPlayerFollowMove = player;
		game.myPlayerRotMove = ship;
		game.myMeshGenereting = tunnel;
		game.myLightScript = lights;
		game.myCameraFollow = follow;
		game.myPhantomFollow = phantom;
		game.myLevelManager = level;
		game.GameSpeed = 60;
		game.maxGameSpeed = 120;
		game.myGameTime = 60;
		game.myHardnesCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.4f));
		game.mySmoothChangeScene = fade;
		game.myModels = models;
		game.myTiles = new[] { Assets.rectTile, Assets.roundTile, Assets.hexTile };
		game.myMaterial = Assets.tile;
		game.myShaders = new[] { Assets.outlined };
		game.myBloom = bloom;
		game.myCrease = crease;
		game.mySoundManager = sound;
		game.myOutlinedMaterials = new[] { Assets.ship, Assets.mine };
		var pause = Picture("pausePanel", canvas, 0.5f).transform;
		Press("Pause", canvas, () => panels.ShowPanel(pause.gameObject));
		Press("Resume", pause, () => panels.HidePanel(pause.gameObject));
		Press("PauseMenu", pause, game.Menu);
		game.sensitivtySlider = Scale("Sensitivity", pause, 0.5f, 3, v => game.AccuracyChanged());
		game.musicToggle = Switch("Music", pause, b => game.OnMusicToglle());
		game.vibrToggle = Switch("Vibration", pause, b => game.OnVibrToglle());
		game.visualToggle = Switch("Visual", pause, b => game.OnVisualToglle());
		game.bloomToggle = Switch("Bloom", pause, b => game.OnBloomToglle());
		game.creaseToggle = Switch("Crease", pause, b => game.OnCreaseToglle());
		Press("Connect", pause, game.Connect);
		game.noInternet = Label("noInternet", pause);
		pause.gameObject.SetActive(false);

		// The intro: six steps, each taken by a press of Next, then the game starts (a later game skips it).
		intro.myGameManager = game;
		intro.player = player.transform;
		intro.spawner = spawner.transform;
		intro.speed = 1;
		intro.functionsName = new[] { "ShowFuelLabel", "ShowMoving", "ShowGem", "ShowMine", "DodgeMine", "LastWords" };
		intro.infos = new[] {
			"This ring is your fuel: boost to fill it and a shield comes",
			"Tilt your phone left and right to steer",
			"Fly into the shards to collect gems",
			"Mines hurt: never touch them",
			"Dodge the mine! Tilt to steer away",
			"Tilt forward to boost. Good luck!" };
		intro.scoreLabel = scoreLabel.gameObject;
		intro.fueelSign = fuel;
		intro.panel = Picture("introPanel", canvas, 0.3f).gameObject;
		intro.panelImage = intro.panel.GetComponent<Image>();
		intro.infoLabel = Label("introInfo", intro.panel.transform, "Welcome! Press Next to learn to fly");
		Press("Next", intro.panel.transform, intro.StartMoving);
		intro.arrows = Picture("arrows", intro.panel.transform).gameObject;
		intro.arrows.SetActive(false);
		intro.gem = spawner.Dust;
		intro.mine = spawner.mine1;
		intro.myMusicHadler = interpreter;
		intro.myMusicManager = sound;
	}
}
