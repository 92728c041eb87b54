/*
 * Runs the shop scene, where the player previews ships and tiles, buys them with credits kept in
 * PlayerPrefs and gets bonus credits for watching ads. Ownership is stored as a PlayerPrefs int
 * keyed by the ship or tile name, where 1 means owned. The saved choice is written only when the
 * picked item is owned, and NavPanel reloads the saved choices so unowned previews are undone. Two
 * stats panels take turns sliding in, and _statsPanelCounter tracks whose turn is next. Credits
 * change only through BuyModel, BuyTile and OnAddFinished, and each of these calls SetMoney
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Soomla.Store;
using Soomla;

[System.Serializable]
public class ShopManager : MonoBehaviour
{	
	public GameObject[] myModels ;
	public TileStats[] myTiles;
	public Material myMat;
	public AudioSource myAudioSource;
	public SmoothChangeScene mySmoothChangeScene ;
	public int credits;
	public ShipStats chosenModel;
	public TileStats chosenTile;
	public GameObject purchaseEffect ;
	public GameObject noMoneyPanel ;
	public GameObject purchasedPanel ;
	public AudioClip purchaseSoundEffect ;
	public AudioClip purchaseBadSoundEffect ;
	public AudioSource myPurchaseAudioSource ;
	public Slider sliderAgility;
	public Slider sliderPower;
	public Slider sliderSpeed;
	public Slider sliderWeigth;
	public Text myCashLabel;
	public Text priceLabel;
	public Text priceLabelTile;
	public Button buyButton;
	public Button buyButtonTile;
	public GameObject modelPanel;
	public GameObject navPanel;
	public GameObject tilePanel;
	public PanelHandler myPanelManager;
	public List<GameObject> statsPanels;
	/// <summary>
	/// Alternates between 0 and 1 and gives the stats panel to fill next, so the panel on screen is
	/// 1 - _statsPanelCounter.
	/// </summary>
	int _statsPanelCounter;
	int _lastStatsPanelCounter;
	public Vector3 hiddenPos ;
	public Vector3 showedPos ;
	public Transform endPos ;
	public Transform startPos ;
	public Transform stopPos ;
	public GameObject[] flyModels ;
	public GameObject _currFlyModel ;
	public AudioClip modelSound ;
	/// <summary>
	/// Non-null while an info panel animation runs, which blocks a second one from starting.
	/// </summary>
	Tweener _lastTween ;
	public MyStore myStore;
	public int myInt ;
	public int addsWatched;
	public Text addWatchedLabel;
	public GameObject myEffect;
	public Vector3 addEffectPos;
	public AddsManager myAddsManager ;
	
	public virtual void Start()
	{
		mySmoothChangeScene.In();
		// Marks the default ship as owned, so the fallback model below can always be selected.
		PlayerPrefs.SetInt("SkyReaver", 1);
		PickTile(PlayerPrefs.GetString("chosenTile", "round"));
		credits = PlayerPrefs.GetInt("cash", 0);
		addsWatched = PlayerPrefs.GetInt("Ads", 0);
		SetMoney();
		if (PlayerPrefs.GetInt("music", 1) == 0)
		{
			myAudioSource.enabled = false;
			
		}
		PickModelOnQuit(PlayerPrefs.GetString("chosenModel", "SkyReaver"));
		// chosenModel has to be set before this call, because SetStats reads its name, stats and
		// price.
		SetStats(statsPanels[_statsPanelCounter].GetComponent<statsPanel>());
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnWatchAd()
	{
		myAddsManager.ShowAd(gameObject);	
	}
	
	/// <summary>
	/// Every fifth finished ad gives 350 credits and resets the count. For example, a count of 4
	/// goes to 5, pays out and drops to 0, and the label then reads "Ads left for bonus: 5".
	/// </summary>
	public virtual void OnAddFinished()
	{
		addsWatched++;
		if (addsWatched == 5)
		{
			Instantiate(myEffect, addEffectPos, purchaseEffect.transform.rotation);
			PlaySound(purchaseSoundEffect);
			addsWatched = 0;
			credits += 350;
			SetMoney();
		}
		
		PlayerPrefs.SetInt("Ads", addsWatched);
		addWatchedLabel.text = "Ads left for bonus: " + (5 - addsWatched);
	}
	
	public virtual void Buy()
	{
		Debug.Log("Test buy");
		StoreInventory.BuyItem(MyStore.MUFFIN_CURRENCY.ID);
	}
	
	/// <summary>
	/// Slides the panel to y 75, holds it there, slides it to y 505 and hides it, taking about 2.2
	/// s in total. If a call arrives while this runs, the coroutine ends without doing anything.
	/// </summary>
	IEnumerator ShowInfoPanel(GameObject panel)
	{
		if (_lastTween == null)
		{
			panel.active = true;
			_lastTween = HOTween.To(panel.transform, 1.0f, "localPosition", new Vector3(0, 75, 0));
			yield return new WaitForSeconds(1.2f);
			_lastTween = HOTween.To(panel.transform, 1.0f, "localPosition", new Vector3(0, 505, 0));
			yield return new WaitForSeconds(1);
			panel.active = false;
			_lastTween.Complete();
			_lastTween.Kill();
			_lastTween = null;
		}
	}
	
	public virtual void SetMoney()
	{
		PlayerPrefs.SetInt("cash", credits);
		myCashLabel.text = credits.ToString();
	}
	
	/// <summary>
	/// Flies the ship named by the parameter in to stopPos over 1.5 s. At the same time the current
	/// ship goes out to endPos, up to y 600, across to above startPos and back down, which takes
	/// 1.2 s. The new ship then becomes current. _currFlyModel must already be set, because its
	/// transform is tweened before it is replaced.
	/// </summary>
	void FlyHandler(string name)
	{
		for (int i = 0; i < flyModels.Length; i++)
		{
			GameObject flyModel = flyModels[i];
			if (flyModel.name == name)
			{
				HOTween.To(flyModel.transform, 1.5f, (new TweenParms()).Prop("position", stopPos.position).Ease(EaseType.EaseOutQuart));
				Sequence flyingSeq = new Sequence();
				flyingSeq.Append(HOTween.To(_currFlyModel.transform, 0.5f, "position", endPos.position));
				flyingSeq.Append(HOTween.To(_currFlyModel.transform, 0.1f, "position", new Vector3(endPos.position.x, 600, endPos.position.z)));
				flyingSeq.Append(HOTween.To(_currFlyModel.transform, 0.1f, "position", new Vector3(startPos.position.x, 600, startPos.position.z)));
				flyingSeq.Append(HOTween.To(_currFlyModel.transform, 0.5f, "position", startPos.position));
				flyingSeq.Play();
				_currFlyModel = flyModel;
			}
		}
	}
	
	/// <summary>
	/// Hides every model whose name doesn't match. Picking the ship that is already chosen does
	/// nothing. A new ship becomes chosenModel and its stats are shown, but it is activated and
	/// saved only if it is owned.
	/// </summary>
	public virtual void PickModel(string name)
	{
		Debug.Log("pickuje " + name + chosenModel);
		for (int i = 0; i < myModels.Length; i++)
		{
			GameObject model = myModels[i];
			if (model.name == name)
			{
				if (chosenModel.shipName != name)
				{
					chosenModel = model.GetComponent<ShipStats>();
					PlaySound(modelSound);
					if (CheckIfOwned())
					{
						PlayerPrefs.SetString("chosenModel", name);
						Debug.Log(" tmp to " + model);
						model.active = true;
					}
					else
					{
						Debug.Log("nie posiadam");
					}
					StatsPanelHandler();
					FlyHandler(name);
				}
				else
				{
					Debug.Log(" wybralem to samo ");
				}
			}
			else
			{
				model.active = false;
			}
		}
	}
	
	/// <summary>
	/// Does the same as PickModel(string) but without the sound and the stats panel swap. Start and
	/// NavPanel use it to restore the saved ship.
	/// </summary>
	public virtual void PickModelOnQuit(string name)
	{
		Debug.Log("pickuje " + name + chosenModel);
		for (int i = 0; i < myModels.Length; i++)
		{
			GameObject model = myModels[i];
			if (model.name == name)
			{
				if (chosenModel.shipName != name)
				{
					chosenModel = model.GetComponent<ShipStats>();
					if (CheckIfOwned())
					{
						PlayerPrefs.SetString("chosenModel", name);
						Debug.Log(" tmp to " + model);
						model.active = true;
					}
					else
					{
						Debug.Log("nie posiadam");
					}
					FlyHandler(name);
				}
				else
				{
					Debug.Log(" wybralem to samo ");
				}
			}
			else
			{
				model.active = false;
			}
		}
	}
	
	/// <summary>
	/// Shows and saves chosenModel without checking ownership. BuyModel calls it right after
	/// marking the ship as owned.
	/// </summary>
	public virtual void PickModel()
	{
		for (int i = 0; i < myModels.Length; i++)
		{
			GameObject model = myModels[i];
			if (model.name == chosenModel.shipName)
			{
				model.active = true;
				PlayerPrefs.SetString("chosenModel", chosenModel.shipName);
			}
			else
			{
				model.active = false;
			}
		}
	}
	
	public virtual void BuyModel()
	{
		if (credits >= chosenModel.price)
		{
			credits -= chosenModel.price;
			PlayerPrefs.SetInt(chosenModel.shipName, 1);
			Vector3 effectPos = new Vector3(stopPos.position.x, stopPos.position.y - 5, stopPos.position.z);
			Instantiate(purchaseEffect, effectPos, purchaseEffect.transform.rotation);
			PlaySound(purchaseSoundEffect);
			SetMoney();
			// The panel on screen is 1 - counter, because StatsPanelHandler toggles the counter
			// after filling its panel. For example, it shows panel 0 and the counter becomes 1, so
			// 1 - 1 = 0.
			SetStats(statsPanels[1 - _statsPanelCounter].GetComponent<statsPanel>());
			PickModel();
			Debug.Log("kupileeeeeeeeeeem");
			StartCoroutine(ShowInfoPanel(purchasedPanel));
		}
		else
		{
			Debug.Log("brak hajsu");
			StartCoroutine(ShowInfoPanel(noMoneyPanel));
			PlaySound(purchaseBadSoundEffect);
		}
	}
	
	/// <summary>
	/// A "?" in the ship name marks an unreleased ship. Its stats are shown, buying is disabled and
	/// the price label ends up as "???", because that second assignment overwrites the first.
	/// </summary>
	void SetStats(statsPanel myStatsPanel)
	{
		if (chosenModel.shipName.Contains("?"))
		{
			myStatsPanel.sliderAgility.value = chosenModel.agility;
			myStatsPanel.sliderPower.value = chosenModel.power;
			myStatsPanel.sliderSpeed.value = chosenModel.speed;
			myStatsPanel.sliderWeigth.value = chosenModel.weigth;
			myStatsPanel.buyButton.enabled = false;
			myStatsPanel.priceLabel.text = "not realeased";
			myStatsPanel.priceLabel.text = "???";
		}
		else
		{
			myStatsPanel.sliderAgility.value = chosenModel.agility;
			myStatsPanel.sliderPower.value = chosenModel.power;
			myStatsPanel.sliderSpeed.value = chosenModel.speed;
			myStatsPanel.sliderWeigth.value = chosenModel.weigth;
			if (CheckIfOwned())
			{
				myStatsPanel.buyButton.enabled = false;
				myStatsPanel.priceLabel.text = "owned";
			}
			else
			{
				myStatsPanel.buyButton.enabled = true;
				myStatsPanel.priceLabel.text = chosenModel.price.ToString();
			}
		}
	}
	
	bool CheckIfOwned()
	{
		return PlayerPrefs.GetInt(chosenModel.shipName, 0) == 1;
	}
	
	void PlaySound(AudioClip sound)
	{
		myPurchaseAudioSource.clip = sound;
		myPurchaseAudioSource.Play();
	}
	
	/// <summary>
	/// A name with no matching tile changes nothing. A match always shows its texture, but the
	/// choice is saved only when the tile is owned.
	/// </summary>
	public virtual void PickTile(string name)
	{
		for (int i = 0; i < myTiles.Length; i++)
		{
			TileStats tile = myTiles[i];
			if (tile.tileName == name)
			{
				chosenTile = tile;
				if (CheckIfTileOwned())
				{
					PlayerPrefs.SetString("chosenTile", name);
				}
				SetTileStats();
			}
		}
	}
	
	void SetTileStats()
	{
		priceLabelTile.text = chosenTile.price.ToString();
		// Changing the shared material previews the tile before it is bought.
		myMat.mainTexture = chosenTile.myTexture;
		if (CheckIfTileOwned())
		{
			buyButtonTile.enabled = false;
			priceLabelTile.text = "owned";
		}
		else
		{
			buyButtonTile.enabled = true;
			priceLabelTile.text = chosenTile.price.ToString();
		}
	}
	
	bool CheckIfTileOwned()
	{
		Debug.Log(chosenTile.tileName);
		return PlayerPrefs.GetInt(chosenTile.tileName, 0) == 1;
	}
	
	public virtual void BuyTile()
	{
		if (credits >= chosenTile.price)
		{
			credits -= chosenTile.price;
			PlayerPrefs.SetInt(chosenTile.tileName, 1);
			Debug.Log(chosenTile.tileName);
			// Spawns the effect at the prefab's own position, unlike BuyModel, which spawns it
			// below stopPos.
			Instantiate(purchaseEffect, purchaseEffect.transform.position, purchaseEffect.transform.rotation);
			PlaySound(purchaseSoundEffect);
			SetMoney();
			SetTileStats();
			// Picks the tile again now that it is owned, so the choice gets saved.
			PickTile(chosenTile.tileName);
			StartCoroutine(ShowInfoPanel(purchasedPanel));
		}
		else
		{
			StartCoroutine(ShowInfoPanel(noMoneyPanel));
			PlaySound(purchaseBadSoundEffect);
		}
	}
	
	/// <summary>
	/// Shows and fills the panel for the current counter, then toggles the counter from 0 to 1 or
	/// from 1 to 0.
	/// </summary>
	public virtual void StatsPanelHandler()
	{
		ShowStatsPanel(_statsPanelCounter);
		SetStats(statsPanels[_statsPanelCounter].GetComponent<statsPanel>());
		_statsPanelCounter++;
		_statsPanelCounter %= 2;
	}
	public virtual void ShowStatsPanel(int i)
	{
		HOTween.To(statsPanels[i].transform, 0.5f, "localPosition", showedPos);
		// Uses indices i and 1 - i, so statsPanels needs at least two entries.
		HOTween.To(statsPanels[1 - i].transform, 0.5f, "localPosition", hiddenPos);
	}
	public virtual void NavPanel()
	{
		Debug.Log(chosenModel);
		// Restores the saved ship and tile, which undoes any unowned preview before leaving the
		// shop view.
		PickModelOnQuit(PlayerPrefs.GetString("chosenModel", "SkyReaver"));
		SetStats(statsPanels[1 - _statsPanelCounter].GetComponent<statsPanel>());
		PickTile(PlayerPrefs.GetString("chosenTile", "round"));
		myPanelManager.ShowPanel(navPanel);
		myPanelManager.MoveCamera("navPoint");
	}
	
	public virtual void ModelPanel()
	{
		myPanelManager.ShowPanel(modelPanel);
		myPanelManager.MoveCamera("modelPoint");
	}
	
	public virtual void TilePanel()
	{
		myPanelManager.ShowPanel(tilePanel);
		myPanelManager.MoveCamera("tilesPoint");
	}
	public virtual void Quit()
	{
		// Fades out and then loads the scene with build index 0.
		mySmoothChangeScene.Out(0);
	}
}
