// The menu's jobs (PLAN.md 1 to 4) through the example's menu scene, and the rules they rest on.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

/// <summary>
/// Each test uses its own prefs file. The constructor clears the static connect flag, and Dispose
/// restores the stencil support, the quit flag and the shared shaders that tests change.
/// </summary>
public class MenuTests : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "menu-prefs-" + Guid.NewGuid() + ".txt");

	public MenuTests()
	{
		NewRun();
		Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public void Dispose()
	{
		Application.reachability = null;
		SystemInfo.supportsStencil = true;
		Engine.quit = false;
		Assets.ship.shader = Assets.mine.shader = Assets.standard;
		File.Delete(prefs);
	}

	// A new run of the program: the menu has not yet tried to connect.
	static void NewRun()
	{
		// The private static flag outlives scene loads and Program.Start; the last test shows a
		// menu with it set neither asks about the services nor connects, so each test starts with
		// it cleared.
		typeof(menuMaganer).GetField("_didTryToConnect", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	void StartMenu()
	{
		Program.Start(prefs);
		// One frame lets the menu scene start up before anything is read.
		Program.Frames(1);
	}

	[Fact]
	public void StartShowsTheMenuOverTheFollowedTunnel()
	{
		Program.Start(prefs);
		// Three seconds of menu must show the buttons and default settings, a dark overlay at
		// alpha 0, and the tunnel behind: 20 to 29 segments (the 2\d), mines and particles. The
		// camera must have moved past z 50.
		Program.Run("wait 3");
		string screen = Program.Show();

		Assert.Contains("== scene menu", screen);
		foreach (string ui in new[] { "ui Play: button", "ui Shop: button", "ui Exit: button", "ui Credits: button", "ui Social: button", "ui Sensitivity: value 1.5", "ui Music: on", "ui Crease: on", "ui dark: image fill 1 alpha 0.00" })
			Assert.Contains(ui, screen);
		Assert.Matches(@"segment\(Clone\) x(2\d)", screen);
		Assert.Matches(@"mine\(Clone\) x\d+", screen);
		Assert.Matches(@"particle\(Clone\) x\d+", screen);
		Assert.Contains("playing: bgPlayer (menuTheme)", screen);
		Assert.Contains("effect FastBloom", screen);
		Assert.True(Camera.main.transform.position.z > 50, "the camera follows the tunnel");
	}

	[Fact]
	public void SettingsAreSavedAppliedAndReadBackAtTheNextStart()
	{
		StartMenu();
		// Each command flips one setting away from its default.
		foreach (string command in new[] { "slide Sensitivity 2.5", "click Music", "click Vibration", "click Visual", "click Bloom", "click Crease" })
			Program.Run(command);
		string screen = Program.Show();

		Assert.Contains("ui Sensitivity: value 2.5", screen);
		Assert.Contains("playing: \n", screen.Replace("\r", ""));
		Assert.DoesNotContain("effect FastBloom", screen);
		Assert.DoesNotContain("effect Crease", screen);
		Assert.Contains("material ship: shader Outlined", screen);
		Assert.Contains("material mine: shader Outlined", screen);
		// Prefs are saved one per line as name, type and value separated by tabs.
		string saved = File.ReadAllText(prefs);
		foreach (string line in new[] { "sens\tfloat\t2.5", "music\tint\t0", "vibr\tint\t0", "visual\tint\t0", "bloom\tint\t0", "crease\tint\t0" })
			Assert.Contains(line, saved);

		// Resetting the shaders first means the Outlined shader checked after the restart can only
		// come from the saved visual setting.
		Assets.ship.shader = Assets.mine.shader = Assets.standard;
		StartMenu();
		Assert.Equal(2.5f, Named<Slider>("Sensitivity").value);
		Assert.Equal(2.5f, Camera.main.GetComponent<rotatonMove>().sensitivity);
		Assert.False(Named<Toggle>("Music").isOn);
		Assert.False(Named<AudioSource>("bgPlayer").isPlaying);
		Assert.False(Named<Toggle>("Vibration").isOn);
		Assert.False(Named<Toggle>("Visual").isOn);
		Assert.False(Named<Toggle>("Bloom").isOn);
		Assert.False(Camera.main.GetComponent<FastBloom>().enabled);
		Assert.False(Named<Toggle>("Crease").isOn);
		Assert.False(Camera.main.GetComponent<Crease>().enabled);
		Assert.Same(Assets.outlined, Assets.ship.shader);
	}

	[Fact]
	public void PlayAndShopFadeOutAndLoadTheirScenesAndExitQuits()
	{
		StartMenu();
		Program.Run("wait 2");
		// Five frames after Play the menu is still loaded but darkening with the music fading; a
		// second later the game scene is loaded.
		Program.Run("click Play");
		Program.Frames(5);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.True(Named<Image>("dark").color.a > 0.3f, "the screen darkens");
		Assert.True(Named<AudioSource>("bgPlayer").volume < 1, "the music fades");
		Program.Run("wait 1");
		Assert.Equal("game", Application.loadedLevelName);

		StartMenu();
		Program.Run("click Shop");
		Program.Run("wait 1");
		Assert.Equal("shop", Application.loadedLevelName);

		StartMenu();
		// Exit prints "the game quit" and sets Engine.quit, which Dispose resets.
		Assert.Equal("the game quit\n", Program.Run("click Exit"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void CreditsCodeAndSocialPanelsOpenAndClose()
	{
		StartMenu();
		Assert.Null(GameObject.Find("creditsPanel"));
		Program.Run("click Credits");
		Assert.NotNull(GameObject.Find("creditsPanel"));
		// The code panel opens from inside the credits panel and is closed before it.
		Program.Run("click Code");
		Assert.NotNull(GameObject.Find("codePanel"));
		Program.Run("click CodeBack");
		Assert.Null(GameObject.Find("codePanel"));
		Program.Run("click CreditsBack");
		Assert.Null(GameObject.Find("creditsPanel"));

		Program.Run("click Social");
		Assert.NotNull(GameObject.Find("socialPanel"));
		Program.Run("click SocialBack");
		Assert.Null(GameObject.Find("socialPanel"));
	}

	[Fact]
	public void FirstStartAsksConnectsAndShowsAchievementsAndScores()
	{
		StartMenu();
		Assert.NotNull(GameObject.Find("googlePanel"));
		// Yes hides the prompt and saves services as 1.
		Program.Run("click GoogleYes");
		Assert.Null(GameObject.Find("googlePanel"));
		Assert.Contains("services\tint\t1", File.ReadAllText(prefs));

		Program.Run("click Social");
		// Clearing the text first means the success message must come from this Connect.
		Named<Text>("noInternet").text = "";
		Program.Run("click Connect");
		Assert.Equal("Succesfully connected :)", Named<Text>("noInternet").text);
		Assert.Equal(1f, Named<Text>("achievText").color.a);
		Assert.Equal(1f, Named<Text>("fameScoreText").color.a);
		Assert.Contains("internet\tint\t1", File.ReadAllText(prefs));
	}

	[Fact]
	public void ConnectWithoutNetworkSaysNoInternet()
	{
		// The network is down before the menu starts, so its first connect attempt fails.
		Application.reachability = NetworkReachability.NotReachable;
		StartMenu();
		Program.Run("click Social");
		Assert.Equal("No internet :<", Named<Text>("noInternet").text);
		// The dimmed text alpha is 100/255 ≈ 0.392. The file may never have been written, hence
		// the File.Exists guard.
		Assert.Equal(100f / 255f, Named<Text>("achievText").color.a, 3);
		Assert.DoesNotContain("internet\t", File.Exists(prefs) ? File.ReadAllText(prefs) : "");
	}

	/// <summary>
	/// There are three phases. No to the prompt saves services 0 and leaves the offline message. A
	/// second menu in the same run with services 1 neither asks nor connects, leaving the text
	/// empty. After NewRun, services 0 stops the menu from asking or connecting and leaves
	/// achievements dimmed.
	/// </summary>
	[Fact]
	public void ANoToTheServicesOrALaterMenuOfTheSameRunNeitherAsksNorConnects()
	{
		Application.reachability = NetworkReachability.NotReachable;
		StartMenu();
		Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Program.Run("click GoogleNo");
		Assert.Null(GameObject.Find("googlePanel"));
		Assert.Equal("No internet :<", UnityEngine.Object.FindObjectOfType<menuMaganer>().noInternet.text);
		Assert.Contains("services\tint\t0", File.ReadAllText(prefs));

		PlayerPrefs.SetInt("services", 1);
		StartMenu();
		Program.Run("click Social");
		Assert.Null(GameObject.Find("googlePanel"));
		Assert.Equal("", Named<Text>("noInternet").text);

		NewRun();
		PlayerPrefs.SetInt("services", 0);
		StartMenu();
		Program.Run("click Social");
		Assert.Null(GameObject.Find("googlePanel"));
		Assert.Equal("", Named<Text>("noInternet").text);
		Assert.Equal(100f / 255f, Named<Text>("achievText").color.a, 3);
	}

	[Fact]
	public void TheChosenTileIsPutOnTheSharedTileMaterial()
	{
		// A saved chosenTile of hex must put the hex texture on the shared tile material; an empty
		// prefs file gives the round one.
		File.WriteAllText(prefs, "chosenTile\tstring\thex\n");
		StartMenu();
		Assert.Same(Assets.hexTile, Assets.tile.mainTexture);

		File.WriteAllText(prefs, "");
		StartMenu();
		Assert.Same(Assets.roundTile, Assets.tile.mainTexture);
	}

	[Fact]
	public void WithoutStencilSupportTheCreaseToggleIsHiddenAndOff()
	{
		// Without stencil support the Crease toggle is absent, and crease is saved as 0.
		SystemInfo.supportsStencil = false;
		StartMenu();
		Assert.Null(GameObject.Find("Crease"));
		Assert.Contains("crease\tint\t0", File.ReadAllText(prefs));
	}
}
