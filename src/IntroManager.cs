/*
 * Runs a step-by-step tutorial. Each StartMoving advances stepCounter and tweens the player 300
 * units forward in z; on arrival FinishedMoving invokes the method named in functionsName for that
 * step and shows the matching infos text. At step 4 there is no tween, and step 6 ends the intro
 * through FinishedIntro, which starts the game and destroys the panel. The static isFirstTime flag
 * lets only the first load of the scene in a run play the tutorial; later loads skip it.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using Holoville.HOTween.Core;

[System.Serializable]
public class IntroManager : MonoBehaviour
{
	public GameManager myGameManager;
	public Transform player;
	public Transform spawner;
	public Vector3 tagetPlace;
	public float speed;
	public string[] functionsName;
	public string[] infos;
	public int stepCounter = -1;
	/// <summary>
	/// Set on the first Start; every later Start in the same run sees it and calls SkipIntro.
	/// </summary>
	[System.NonSerialized]
	public static bool isFirstTime;
	public GameObject scoreLabel;
	public GameObject fueelSign;
	public Image panelImage;
	public GameObject panel;
	public GameObject arrows;
	public Text infoLabel;
	private float _differenceZ;
	public GameObject gem, mine;
	public bestIntepretor myMusicHadler;
	public SoundManager myMusicManager;
	Tweener tmpHoTween;

	// Use this for initialization
	public void Start ()
	{
		HOTween.Init();
		_differenceZ = player.position.z - spawner.position.z;
		tagetPlace = player.position;

		if(isFirstTime)
		{
			SkipIntro();
		}
		else
		{
			isFirstTime = true;
		}

		// A tween to the current position, so the first StartMoving has a tweener to complete and
		// kill.
		tmpHoTween = HOTween.To(player,.1f, new TweenParms().Prop("position", player.position));
	}

	// Update is called once per frame
	public void Update ()
	{

	}

	public void ShowFuelLabel()
	{
		fueelSign.active = true;
	}

	public void ShowUI()
	{
		scoreLabel.active =true;
		fueelSign.active = true;
	}

	public void HideAll()
	{
		scoreLabel.active = false;
		fueelSign.active = false;
		arrows.active = false;
		infoLabel.enabled = false;
	}

	public void FinishedIntro()
	{
		myGameManager.StartGame();
		myMusicManager.EndOfIntro();
		ShowUI();
		Destroy(panel);
		if(tmpHoTween != null)
		{
			tmpHoTween.Complete();
			tmpHoTween.Kill();
		}

	}

	public void StartMoving()
	{
		HideAll();
	    // stepCounter starts at -1, so the first call runs step 0.
	    stepCounter++;
		if(stepCounter == 6)
		{
			FinishedIntro();
			return;
		}
		// Targets accumulate, so step n aims at the start z plus 300·(n+1).
		tagetPlace.z += 300;
		if(stepCounter != 4)
		{

			if(tmpHoTween != null)
			{
				// Complete before Kill snaps the player to the earlier target first, so the new
				// tween starts from there.
				tmpHoTween.Complete();
				tmpHoTween.Kill();
			}
			tmpHoTween = HOTween.To(player, 1, new TweenParms().Prop("position", tagetPlace).OnComplete(FinishedMoving));
		}
		else
		{
			// At step 4 the player is not tweened and that step's function runs at once.
			FinishedMoving();
		}
	}

	public void Move()
	{
		// Lerps toward the target until within 20 units in z, then stops repeating and fires the
		// step.
		if(Mathf.Abs(player.position.z - tagetPlace.z)> 20)
		{
			player.position = Vector3.Lerp(player.position, tagetPlace, Time.deltaTime * speed);
		}
		else
		{
			CancelInvoke("Move");
			FinishedMoving();
		}
	}

	public void SkipIntro()
	{
		tagetPlace.z = 0;
		// 16 keeps FinishedMoving from running any tutorial step as long as functionsName has at
		// most 16 entries.
		stepCounter = 16;
		InvokeRepeating("Move",0,Time.deltaTime);
		FinishedIntro();
	}

	public void FinishedMoving()
	{
		if(stepCounter < functionsName.Length)
		{
			Invoke(functionsName[stepCounter],0);
			infoLabel.text = infos[stepCounter];
			infoLabel.enabled = true;

		}
	}

	public void StartSlowMove()
	{
		InvokeRepeating("SlowMove",0,Time.deltaTime);
	}

	public void SlowMove()
	{
		// Creeps forward 40·speed units per second, called about once per frame.
		player.position = new Vector3(player.position.x,player.position.y,player.position.z + (40 * speed * Time.deltaTime));
	}

	public void ShowMoving()
	{
		arrows.active = true;
	}

	public void ShowGem()
	{
		Vector3 gemPlace = player.position;
		// The gem appears 80 units ahead and 10 below the player; ShowMine uses 100 ahead.
		gemPlace.z += 80;
		gemPlace.y -=10;
		Instantiate(gem, gemPlace, gem.transform.rotation);
	}

	public void ShowMine()
	{
		Vector3 minePlace = player.position;
		minePlace.z += 100;
		minePlace.y -=10;
		Instantiate(mine, minePlace, mine.transform.rotation);
	}

	public void DodgeMine()
	{

		// Creeps for 5 seconds, then EndDodgeMine stops the creep and goes on to the next step if
		// the arrows object still exists.
		StartSlowMove();
		Invoke("EndDodgeMine",5);
	}

	public void EndDodgeMine()
	{
		CancelInvoke("SlowMove");
		if(arrows)

			StartMoving();
	
	}

	public void LastWords()
	{

	}

	public void ShowPanels()
	{

	}
}
