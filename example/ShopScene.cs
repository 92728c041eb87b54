// Scene 2 "shop": ships and tiles to pick and buy with gems, ads for a bonus, panels the camera travels between, a decor tunnel piece.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Shop()
	{
		var canvas = Obj("Canvas").transform;
		var shop = Obj<ShopManager>("shop");
		AudioSource music = Sound(Obj("music"), Assets.menuTheme, true, true);
		shop.myAudioSource = music;
		shop.myPurchaseAudioSource = Sound(Obj("purchaseAudio"), null, false);
		shop.purchaseSoundEffect = Assets.purchase;
		shop.purchaseBadSoundEffect = Assets.purchaseBad;
		shop.modelSound = Assets.whoosh;
		shop.myMat = Assets.tile;

		// The camera and the points it travels to (CameraTravel takes each point's name, position and rotation).
		var handler = Obj<PanelHandler>("panels");
		handler.myCameraPoints = new[] {
			Point("navPoint", new Vector3(0, 5, -20), new Vector3(10, 0, 0)),
			Point("modelPoint", new Vector3(0, 1, -8), Vector3.zero),
			Point("tilesPoint", new Vector3(30, 1, -8), Vector3.zero) };
		var cam = Obj<Camera>("Main Camera", null, new Vector3(0, 5, -20));
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(10, 0, 0);
		cam.backgroundColor = Color.black;
		handler.myCamera = cam.transform;
		shop.myPanelManager = handler;

		// Ships: the shown models (ShipStats), and the fly models that fly in to the stop point and out past the end point.
		shop.myModels = new[] {
			Ship("SkyReaver", 0, 0.5f, 0.6f, 0.5f, 0.4f),
			Ship("StarHawk", 300, 0.8f, 0.7f, 0.9f, 0.6f),
			Ship("???", 0, 1, 1, 1, 1) };
		shop.chosenModel = shop.myModels[0].GetComponent<ShipStats>();
		shop.startPos = Obj("flyStart", null, new Vector3(0, 0, -40)).transform;
		shop.stopPos = Obj<showLocalPosition>("flyStop").transform;
		shop.endPos = Obj("flyEnd", null, new Vector3(0, 0, 40)).transform;
		var flyers = Obj("flyModels").transform;
		shop.flyModels = new[] {
			Obj("SkyReaver", flyers, shop.stopPos.position),
			Obj("StarHawk", flyers, shop.startPos.position),
			Obj("???", flyers, shop.startPos.position) };
		shop._currFlyModel = shop.flyModels[0];

		// Tiles: picking one puts its texture on the tile material the menu and the game use.
		shop.myTiles = new[] { Tile("rect", 100, Assets.rectTile), Tile("round", 0, Assets.roundTile), Tile("hex", 200, Assets.hexTile) };

		var fader = Obj<SmoothChangeScene>("fader");
		fader.myAudio = music;
		shop.mySmoothChangeScene = fader;
		shop.myAddsManager = Obj<AddsManager>("ads");

		// Effects: the grandchild's DestroyTextEffect removes the whole effect after 5 s.
		shop.purchaseEffect = Prefab(Effect("purchaseEffect", "purchaseText", "Purchased!", new Vector3(30, -4, 0)));
		shop.myEffect = Prefab(Effect("bonusEffect", "bonusText", "+350", Vector3.zero));
		shop.addEffectPos = new Vector3(0, 4, -10);

		// The decor tunnel piece: TunelFragment lays two rings of the prefab, cominingMesh combines them into its own mesh.
		var ring = Obj("tunnelRing");
		ring.AddComponent<MeshFilter>();
		ring.AddComponent<MeshRenderer>().sharedMaterial = Assets.tile;
		var decor = Obj<cominingMesh>("decor");
		decor.GetComponent<MeshRenderer>().sharedMaterial = Assets.tile;
		var piece = Obj<TunelFragment>("tunnelPiece", decor.transform, new Vector3(0, 0, 30));
		piece.prefab = Prefab(ring);
		piece.range = 12;
		piece.numPoints = 12;

		// The UI: cash and ads labels, the info panels, the nav, model and tile panels.
		shop.myCashLabel = Label("cashLabel", canvas, "0");
		shop.addWatchedLabel = Label("adsLabel", canvas, "Ads left for bonus: 5");
		shop.noMoneyPanel = InfoPanel("noMoneyPanel", canvas, "Not enough gems");
		shop.purchasedPanel = InfoPanel("purchasedPanel", canvas, "Purchased!");

		var nav = Panel("navPanel", canvas, Vector3.zero);
		Press("Ships", nav, shop.ModelPanel);
		Press("Tiles", nav, shop.TilePanel);
		Press("WatchAd", nav, shop.OnWatchAd);
		Press("BuyGems", nav, shop.Buy);
		Press("Quit", nav, shop.Quit);

		var model = Panel("modelPanel", canvas, new Vector3(0, 1000, 0));
		Press("pickSkyReaver", model, () => shop.PickModel("SkyReaver"));
		Press("pickStarHawk", model, () => shop.PickModel("StarHawk"));
		Press("pickMystery", model, () => shop.PickModel("???"));
		Press("backFromShips", model, shop.NavPanel);
		shop.showedPos = new Vector3(250, 0, 0);
		shop.hiddenPos = new Vector3(250, -600, 0);
		shop.statsPanels = new List<GameObject> {
			Stats("1", model, shop.showedPos, shop), Stats("2", model, shop.hiddenPos, shop) };

		var tiles = Panel("tilePanel", canvas, new Vector3(0, 1000, 0));
		Press("pickRect", tiles, () => shop.PickTile("rect"));
		Press("pickRound", tiles, () => shop.PickTile("round"));
		Press("pickHex", tiles, () => shop.PickTile("hex"));
		shop.priceLabelTile = Label("tilePrice", tiles);
		shop.buyButtonTile = Press("buyTile", tiles, shop.BuyTile);
		Press("backFromTiles", tiles, shop.NavPanel);

		// Panels wait above the screen (the new panel's place when the scene starts) and leave downwards.
		handler.currentPanel = nav.gameObject;
		handler.newPanel = model.gameObject;
		handler.hidePos = new Vector3(0, -1000, 0);
		shop.navPanel = nav.gameObject;
		shop.modelPanel = model.gameObject;
		shop.tilePanel = tiles.gameObject;

		fader.myDarkImage = Picture("darkImage", canvas, 1);
	}

	static CameraTravel Point(string name, Vector3 position, Vector3 euler)
	{
		var p = Obj<CameraTravel>(name, null, position);
		p.transform.rotation = Quaternion.Euler(euler);
		return p;
	}

	static GameObject Ship(string name, int price, float power, float agility, float speed, float weigth)
	{
		var s = Obj<ShipStats>(name);
		s.shipName = name;
		s.price = price;
		s.power = power;
		s.agility = agility;
		s.speed = speed;
		s.weigth = weigth;
		return s.gameObject;
	}

	static TileStats Tile(string name, int price, Texture texture)
	{
		var t = Obj<TileStats>(name + "Tile", null, new Vector3(30, 0, 0));
		t.tileName = name;
		t.price = price;
		t.myTexture = texture;
		return t;
	}

	static GameObject Effect(string name, string textName, string text, Vector3 position)
	{
		var effect = Obj(name, null, position);
		var sparks = Obj(name + "Sparks", effect.transform);
		sparks.AddComponent<ParticleSystem>();
		var t = Obj<TextMesh>(textName, sparks.transform);
		t.text = text;
		t.gameObject.AddComponent<DestroyTextEffect>();
		return effect;
	}

	static GameObject InfoPanel(string name, Transform canvas, string text)
	{
		var panel = Picture(name, canvas, 0.8f).gameObject;
		panel.transform.localPosition = new Vector3(0, 505, 0);
		Label(name + "Text", panel.transform, text);
		panel.active = false;
		return panel;
	}

	static Transform Panel(string name, Transform canvas, Vector3 position)
	{
		var panel = Picture(name, canvas, 0.5f).transform;
		panel.localPosition = position;
		return panel;
	}

	static GameObject Stats(string n, Transform parent, Vector3 position, ShopManager shop)
	{
		var s = Picture("statsPanel" + n, parent, 0.5f).gameObject.AddComponent<statsPanel>();
		s.transform.localPosition = position;
		s.sliderAgility = Obj<Slider>("agility" + n, s.transform);
		s.sliderPower = Obj<Slider>("power" + n, s.transform);
		s.sliderSpeed = Obj<Slider>("speed" + n, s.transform);
		s.sliderWeigth = Obj<Slider>("weight" + n, s.transform);
		s.priceLabel = Label("price" + n, s.transform);
		s.buyButton = Press("buyShip" + n, s.transform, shop.BuyModel);
		s.myParent = parent;
		return s.gameObject;
	}
}
