// Scene 0 "menu": the menu's panels and settings over a background tunnel that builds itself and is followed.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the menu scene in order: music, background tunnel templates, the maker with its
	/// spawner, the follower and camera, tiles, the manager and its canvas UI.
	/// </summary>
	static void Menu()
	{
		// The menu theme is looped and starts at once; fade receives the same source.
		AudioSource music = Sound(Obj("bgPlayer"), Assets.menuTheme, true, true);

		// The background tunnel: the maker flies ahead laying segments, its spawner places mines and gems, the camera follows.
		var segment = Obj("segment");
		segment.AddComponent<MeshFilter>();
		segment.AddComponent<MeshRenderer>().sharedMaterial = Assets.tile;
		var mine = Obj("mine");
		mine.AddComponent<MeshRenderer>().sharedMaterial = Assets.mine;
		var gem = Obj("gem");
		gem.AddComponent<MeshRenderer>().sharedMaterial = Assets.gem;
		var particle = Obj("particle");
		particle.AddComponent<ParticleSystem>();

		// The maker gets the segment template and an empty "tunnel" object as the parent for what
		// it lays.
		var maker = Obj<menuMeshMaker>("tunnelMaker");
		maker.prefab = Prefab(segment);
		maker.parent = Obj("tunnel").transform;
		maker.numPoints = 12;
		maker.range = 15;
		maker.speed = 30;
		maker.ratio = 1;
		maker.omega = new Vector3(10, 10, 0);
		maker.NoTunel = false;
		// The spawner is a child of the maker, so it moves with it.
		var spawner = Obj<NewSpawn>("spawner", maker.transform);
		Obj("spawnPoint", spawner.transform, new Vector3(0, 10, 0));
		// This second "spawnPoint" is made at the root and turned into the template; the child
		// made just above stays as a separate object.
		spawner.Spawner = Prefab(Obj("spawnPoint"));
		spawner.mine1 = Prefab(mine);
		spawner.Dust = Prefab(gem);
		spawner.ratio = 2;
		spawner.spinSpeed = 150;
		spawner.spawnNumPoints = 1;
		maker.mySpawner = spawner;

		// The follower's speed is below the maker's so that it never runs out of waypoints (it turns to the next one 5 units early).
		var follower = Obj<menuFoloower>("follower");
		follower.myRotPath = maker;
		follower.speed = 28;
		follower.omega = 1;
		// The camera is a child of the follower, so it rides along the path; rot turns the
		// camera's own object.
		var cam = Obj<Camera>("Main Camera", follower.transform);
		cam.tag = "MainCamera";
		cam.backgroundColor = Color.black;
		var bloom = cam.gameObject.AddComponent<FastBloom>();
		var crease = cam.gameObject.AddComponent<Crease>();
		crease.intensity = 1;
		var rot = cam.gameObject.AddComponent<rotatonMove>();
		rot.rotSpeed = 20;
		rot.cam = cam.gameObject;
		// The particle emitter sits 30 units ahead of the camera along its local forward axis.
		var particles = Obj<MyParticles>("particles", cam.transform, new Vector3(0, 0, 30));
		particles.myParticle = Prefab(particle);
		particles.ratio = 2;

		var tiles = Obj("tiles");
		// Tile is a local function declared at the end of Menu, and C# lets it be called before
		// its declaration.
		TileStats rect = Tile("rect", tiles.transform, Assets.rectTile), round = Tile("round", tiles.transform, Assets.roundTile), hex = Tile("hex", tiles.transform, Assets.hexTile);

		var m = Obj<menuMaganer>("menuManager");
		var canvas = Obj("Canvas").transform;

		// Its dark image is created last of all the canvas children, and a later UI sibling draws
		// over earlier ones, so the fade covers every panel.
		var fade = Obj<SmoothChangeScene>("sceneChanger");
		fade.myAudio = music;

		m.myRotMove = rot;
		m.mySmoothChangeScene = fade;
		m.myBloom = bloom;
		m.myCrease = crease;
		m.myShaders = new[] { Assets.outlined };
		m.myOutlinedMaterials = new[] { Assets.ship, Assets.mine };
		m.myTiles = new[] { rect, round, hex };
		m.myTileMat = Assets.tile;

		Label("title", canvas, "Tunnel");
		Press("Play", canvas, m.Play);
		Press("Shop", canvas, m.Shop);
		Press("Exit", canvas, m.Exit);
		Press("Credits", canvas, m.OnCredtisClick);
		Press("Social", canvas, m.SocialPanelShow);

		// One slider is stored in two of the manager's fields.
		m.sensitivtySlider = m.mySlider = Scale("Sensitivity", canvas, 0.5f, 3, m.AccuracyChanged);
		m.musicToggle = Switch("Music", canvas, m.OnMusicToglle);
		m.vibrToggle = Switch("Vibration", canvas, m.OnVibrToglle);
		m.visualToggle = Switch("Visual", canvas, m.OnVisualToglle);
		m.bloomToggle = Switch("Bloom", canvas, m.OnBloomToglle);
		// OnCreaseToglle takes no argument, so the lambda drops the bool, while the other toggles
		// pass their handlers directly.
		m.creaseToggle = Switch("Crease", canvas, b => m.OnCreaseToglle());

		m.CredtisPanel = Panel("creditsPanel", canvas);
		Label("creditsText", m.CredtisPanel.transform, "Credits");
		Press("Code", m.CredtisPanel.transform, m.GetCode);
		Press("CreditsBack", m.CredtisPanel.transform, m.OnCredtisQuitClick);
		m.CredtisPanel.SetActive(false);

		m.CodePanel = Panel("codePanel", canvas);
		Label("codeText", m.CodePanel.transform, "Code");
		// The lambda captures this local rather than reading m.CodePanel on each click, so it
		// always hides the panel made here.
		GameObject codePanel = m.CodePanel;
		Press("CodeBack", codePanel.transform, () => codePanel.SetActive(false));
		m.CodePanel.SetActive(false);

		m.socialPanel = Panel("socialPanel", canvas);
		Transform social = m.socialPanel.transform;
		m.noInternet = Label("noInternet", social);
		Press("Connect", social, m.Connect);
		// Dim makes the label white at alpha 100/255, about 0.39, and each image beside it is
		// black at 30/255, about 0.12.
		m.achievText = Dim(Label("achievText", social, "Achievements"));
		m.achievImage = Picture("achievImage", social, 30f / 255f);
		Press("Achievements", social, m.ShowAchieves);
		m.fameScoreText = Dim(Label("fameScoreText", social, "Leaderboard"));
		m.fameScoreImage = Picture("fameScoreImage", social, 30f / 255f);
		Press("Leaderboard", social, m.FameScore);
		Press("SocialBack", social, m.SocialPanelHide);
		m.socialPanel.SetActive(false);

		// Unlike the other panels, this one is not deactivated, so it is showing when the menu
		// opens.
		m.googlePanel = Panel("googlePanel", canvas);
		Label("googleAsk", m.googlePanel.transform, "Use Google Play Games services?");
		Press("GoogleYes", m.googlePanel.transform, () => m.OnGoogleSerivcesAsk(true));
		Press("GoogleNo", m.googlePanel.transform, () => m.OnGoogleSerivcesAsk(false));

		fade.myDarkImage = Picture("dark", canvas, 1);

		// Each tile's tileName equals its object name, "rect", "round" or "hex".
		TileStats Tile(string name, Transform parent, Texture texture)
		{
			var t = Obj<TileStats>(name, parent);
			t.tileName = name;
			t.myTexture = texture;
			return t;
		}

		// A panel is a black image at alpha 0.8.
		GameObject Panel(string name, Transform parent) { return Picture(name, parent, 0.8f).gameObject; }

		// Replaces the label's whole colour, not only its alpha.
		Text Dim(Text t)
		{
			t.color = new Color(1, 1, 1, 100f / 255f);
			return t;
		}
	}
}
