// The shop's jobs (PLAN.md 15-21), through the example's shop scene.
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Every test starts from a prefs text of its own and works the shop scene with clicks and waits.
/// </summary>
public class ShopTests
{
	// Starts the game on the menu with these prefs lines.
	static void Start(string prefs)
	{
		// GetTempFileName creates an empty file with a unique name. The prefs text is written in
		// the tab-separated name, type and value line format.
		string file = Path.GetTempFileName();
		File.WriteAllText(file, prefs);
		Program.Start(file);
	}

	// Starts the game and loads the shop, as the engine does when the menu asks for it.
	static ShopManager Open(string prefs = "")
	{
		Start(prefs);
		// Index 2 is the shop scene. Loading it directly skips the menu's Shop click and fade.
		Engine.LoadScene(2);
		Program.Run("wait 1");
		return Object.FindObjectOfType<ShopManager>();
	}

	static Vector3 At(string name) { return GameObject.Find(name).transform.localPosition; }

	/// <summary>
	/// Unity's Vector3 == is true for nearly equal vectors. The message shows both values when the
	/// check fails.
	/// </summary>
	static void Same(Vector3 expected, Vector3 actual) { Assert.True(expected == actual, expected + " != " + actual); }

	[Fact]
	public void StartFromTheMenuShowsCashChosenShipAndTile()
	{
		// With 120 cash and no ship prefs, SkyReaver is shown as owned, with agility 0.6 and its
		// buy button disabled, and its pref is written as 1. The tile price is 0 with the round
		// texture.
		Start("cash\tint\t120\n");
		Program.Run("wait 1");
		Program.Run("click Shop");
		Program.Run("wait 3");
		string screen = Program.Show();
		Assert.Contains("== scene shop", screen);
		Assert.Contains("ui cashLabel: text \"120\"", screen);
		Assert.Contains("ui price1: text \"owned\"", screen);
		Assert.Contains("ui agility1: value 0.6", screen);
		Assert.Contains("ui buyShip1: button (disabled)", screen);
		Assert.Contains("ui tilePrice: text \"0\"", screen);
		Assert.Matches(@"material tile: shader Standard, colour RGBA\([^)]*\), texture round", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("SkyReaver"));
	}

	[Fact]
	public void PickingAShipFliesItInAndBuyingItTakesThePrice()
	{
		// With 500 cash, picking StarHawk flies model 1 to the stop point and sends model 0 back
		// to the start. Its price is 300, so buying it leaves 200 and saves it as both owned and
		// chosen.
		ShopManager shop = Open("cash\tint\t500\n");
		Program.Run("click Ships");
		Program.Run("click pickStarHawk");
		Program.Run("wait 2");
		Same(shop.stopPos.position, shop.flyModels[1].transform.position);
		Same(shop.startPos.position, shop.flyModels[0].transform.position);
		Assert.Equal("300", GameObject.Find("price1").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Contains("whoosh", Program.Show());
		Program.Run("click buyShip1");
		Program.Run("wait 0.5");
		string screen = Program.Show();
		Assert.Contains("ui cashLabel: text \"200\"", screen);
		Assert.Contains("ui price1: text \"owned\"", screen);
		Assert.Contains("ui purchasedPanelText: text \"Purchased!\"", screen);
		Assert.Contains("purchaseEffect(Clone) x1", screen);
		Assert.Contains("sounds started: purchase", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("StarHawk"));
		Assert.Equal("StarHawk", PlayerPrefs.GetString("chosenModel"));
	}

	[Fact]
	public void BuyingWithoutEnoughCashShowsNoMoneyAndTakesNothing()
	{
		// 100 cash is less than StarHawk's 300. The purchase is refused, chosenModel stays unset
		// (the "none" default), and the no-money panel is gone 2 s later.
		ShopManager shop = Open("cash\tint\t100\n");
		Program.Run("click pickStarHawk");
		Program.Run("click buyShip1");
		Program.Run("wait 0.5");
		string screen = Program.Show();
		Assert.Contains("ui noMoneyPanelText: text \"Not enough gems\"", screen);
		Assert.Contains("purchaseBad", screen);
		Assert.Contains("ui cashLabel: text \"100\"", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("StarHawk"));
		Assert.Equal("none", PlayerPrefs.GetString("chosenModel", "none"));
		Program.Run("wait 2");
		Assert.Null(GameObject.Find("noMoneyPanel"));
	}

	[Fact]
	public void AShipNotReleasedShowsQuestionMarksAndCannotBeBought()
	{
		// Mystery slides its stats panel to (250, 0) and pushes StarHawk's down to (250, -600).
		// Its buy button is disabled and cash stays at 500.
		Open("cash\tint\t500\n");
		Program.Run("click pickStarHawk");
		Program.Run("click pickMystery");
		Program.Run("wait 1");
		Same(new Vector3(250, 0, 0), At("statsPanel2"));
		Same(new Vector3(250, -600, 0), At("statsPanel1"));
		Assert.Contains("ui price2: text \"???\"", Program.Show());
		Assert.Equal("button buyShip2 is disabled\n", Program.Run("click buyShip2"));
		Assert.Equal(500, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void GoingBackAfterPickingAShipNotOwnedOrALaterStartBringsBackTheChosenOne()
	{
		// Going back without buying restores SkyReaver. A second Open with StarHawk owned and
		// chosen shows model 1 at the stop point.
		ShopManager shop = Open("cash\tint\t400\n");
		Program.Run("click Ships");
		Program.Run("click pickStarHawk");
		Program.Run("wait 2");
		Program.Run("click backFromShips");
		Program.Run("wait 2");
		Assert.Equal("SkyReaver", shop.chosenModel.shipName);
		Assert.True(shop.myModels[0].activeSelf);
		Same(shop.stopPos.position, shop.flyModels[0].transform.position);
		Program.Run("click Ships");
		string screen = Program.Show();
		Assert.Contains("ui price1: text \"owned\"", screen);
		Assert.Contains("ui buyShip1: button (disabled)", screen);

		shop = Open("StarHawk\tint\t1\nchosenModel\tstring\tStarHawk\n");
		Program.Run("wait 1");
		Assert.True(shop.myModels[1].activeSelf);
		Assert.False(shop.myModels[0].activeSelf);
		Same(shop.stopPos.position, shop.flyModels[1].transform.position);
	}

	[Fact]
	public void PickingATilePutsItsTextureOnTheSharedMaterialAndBuyingItSavesIt()
	{
		// Picking a tile previews its texture on the shared material at once. Hex costs 200 and
		// 150 is not enough; rect is bought and cash drops from 150 to 50, so rect costs 100.
		Open("cash\tint\t150\n");
		Program.Run("click Tiles");
		Program.Run("click pickHex");
		Assert.Equal(Assets.hexTile, Assets.tile.mainTexture);
		Assert.Contains("ui tilePrice: text \"200\"", Program.Show());
		Program.Run("click buyTile");
		Assert.Contains("ui cashLabel: text \"150\"", Program.Show());
		Assert.Equal("none", PlayerPrefs.GetString("chosenTile", "none"));
		Program.Run("click pickRect");
		Program.Run("click buyTile");
		string screen = Program.Show();
		Assert.Contains("ui tilePrice: text \"owned\"", screen);
		Assert.Contains("ui buyTile: button (disabled)", screen);
		Assert.Contains("ui cashLabel: text \"50\"", screen);
		Assert.Equal("rect", PlayerPrefs.GetString("chosenTile"));
		Assert.Equal(Assets.rectTile, Assets.tile.mainTexture);
	}

	[Fact]
	public void EveryFifthAdGivesTheBonus()
	{
		Advertisement.Initialize("test", true); // as the menu's Connect does when online
		// Ads starts at 3, and the label reads 5 minus the count. One ad makes it 4 and shows 1
		// left. The next ad reaches 5, pays the bonus (cash goes from 10 to 360 over both ads),
		// and resets the count to 0, so the label shows 5.
		ShopManager shop = Open("cash\tint\t10\nAds\tint\t3\n");
		string ads = Capture.Printed(() => Program.Run("click WatchAd"));
		Assert.Contains("ui adsLabel: text \"Ads left for bonus: 1\"", Program.Show());
		ads += Capture.Printed(() => Program.Run("click WatchAd"));
		Program.Run("wait 0.1");
		string screen = Program.Show();
		// Splitting on the text gives one more piece than there are matches.
		Assert.Equal(2, ads.Split("Ad shown").Length - 1);
		Assert.Contains("ui adsLabel: text \"Ads left for bonus: 5\"", screen);
		Assert.Contains("ui cashLabel: text \"360\"", screen);
		Assert.Contains("bonusEffect(Clone) x1", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("Ads", -1));
	}

	[Fact]
	public void BuyingCurrencyIsNotPaidAndGivesNothing()
	{
		Open("cash\tint\t10\n");
		// BuyGems prints "not paid" and leaves cash at 10.
		Assert.Contains("not paid", Capture.Printed(() => Program.Run("click BuyGems")));
		Assert.Equal(10, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void PanelsSlideAndTheCameraTravelsBetweenItsPoints()
	{
		Open();
		Program.Run("click Ships");
		Program.Run("wait 2.5");
		// Ships slides the model panel to the origin and the nav panel up to 1000, and moves the
		// camera to (0, 1, -8). Tiles puts it at (30, 1, -8). Back returns it to (0, 5, -20) at a
		// 10° pitch.
		Same(Vector3.zero, At("modelPanel"));
		Same(new Vector3(0, 1000, 0), At("navPanel"));
		Assert.Contains("camera at (0.0, 1.0, -8.0)", Program.Show());
		Program.Run("click backFromShips");
		Program.Run("wait 2.5");
		Program.Run("click Tiles");
		Program.Run("wait 2.5");
		Same(Vector3.zero, At("tilePanel"));
		Assert.Contains("camera at (30.0, 1.0, -8.0)", Program.Show());
		Program.Run("click backFromTiles");
		Program.Run("wait 2.5");
		Same(Vector3.zero, At("navPanel"));
		Same(new Vector3(0, 1000, 0), At("tilePanel"));
		Assert.True(Camera.main.transform.rotation == Quaternion.Euler(10, 0, 0));
		Assert.Contains("camera at (0.0, 5.0, -20.0)", Program.Show());
	}

	[Fact]
	public void QuitFadesOutToTheMenu()
	{
		Open();
		Program.Run("click Quit");
		Program.Run("wait 0.2");
		// At 0.2 s the screen is over half dark but the shop is still loaded; a second later the
		// menu is.
		Assert.True(Object.FindObjectOfType<SmoothChangeScene>().myDarkImage.color.a > 0.5f);
		Assert.Equal("shop", Application.loadedLevelName);
		Program.Run("wait 1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheDecorTunnelPieceIsCombinedAndEffectsRemoveThemselves()
	{
		Open("cash\tint\t500\n");
		// The decor mesh must come to 36 vertices and 72 triangle indices, which is 24 triangles.
		// The purchase effect is still there 4.9 s after buying and gone by 5.1 s, and the tunnel
		// rings are gone by then as well.
		Assert.Contains("tunnelRing(Clone) x2", Program.Show());
		Program.Run("wait 1.5");
		var decor = Object.FindObjectOfType<cominingMesh>().GetComponent<MeshFilter>();
		Assert.Equal(36, decor.mesh.vertices.Length);
		Assert.Equal(72, decor.mesh.triangles.Length);
		Program.Run("click pickHex");
		Program.Run("click buyTile");
		Assert.Contains("purchaseEffect(Clone) x1", Program.Show());
		Program.Run("wait 4.9");
		Assert.Contains("purchaseEffect(Clone) x1", Program.Show());
		Program.Run("wait 0.2");
		string screen = Program.Show();
		Assert.DoesNotContain("purchaseEffect", screen);
		Assert.DoesNotContain("tunnelRing", screen);
	}
}
