/*
 * Tracks score, cash and the shield/fuel gauge, and reacts to hits. A repeating ScoreCounter
 * drains CameraMove's shiledCounter by currFuelLeakSpeed every scoreCounterRatio seconds and shows
 * it on two fill images; at zero it cancels an active boost shield. Good adds score and one cash,
 * saved to PlayerPrefs. Bad vibrates, empties the shield and plays the daze; the first hit asks
 * the resurrect manager for a revive, and a later hit ends the game and submits the high score.
 */
using System.Collections;
using Holoville.HOTween;
using System;
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ScoreManager : MonoBehaviour
{
	public newProceduralmeshMaking procMesh;
	public SoundManager mySoundManager;
	public CameraMove myCameraMove;

	public float scoreCounterRatio;
	public int myScore;
	public float myFuel;
	private float _shieldCounter;
	public float FuelLeakSpeed;
	public float currFuelLeakSpeed;
	private bool didPump;
	public int scoreSpeed =1;
	private int _doVibr;

	public Transform model;
	private Vector3 _modelStartPos;
	private Vector3 _dazeStartPos;
	private int _spinAmmount = 1;
	private int _spinAmmountDaze = 1;
	public GameObject stars;
	private Tweener _tmpHo;

	public bool isVeryIntro;

	public Text lblScore;
	public Text lblCombo;
	public Image fuelRing;
	public Image fuelLevel;
	public TextMesh TextMeshScore;
	public TextMesh TextMeshScoreOutline;
	public int cash;
	public resurectManager myResurectManager;
	public GameObject myResurectMenu;
	public bool didLose;
	public AchievManager myAchievManager;
	public bool isAccidentless = true;
	private float _accidentlesCounter =.01f;

	public void Start()
	{
		// Keeps the screen awake during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		InvokeRepeating("ScoreCounter",0,scoreCounterRatio);
		_doVibr = PlayerPrefs.GetInt("vibr",1);
		cash = PlayerPrefs.GetInt("cash",0);

		// Without a hit, the counter rises 0.01 → 0.34 → 0.67 → 1.0 over the three checks; after a
		// hit the checks do nothing.
		Invoke("CheckForAccidentles",30);
		Invoke("CheckForAccidentles",60);
		Invoke("CheckForAccidentles",120);
		
		// Holds Euler angles, so spins always start from the initial orientation.
		_modelStartPos = model.localEulerAngles;
		_dazeStartPos = stars.transform.localEulerAngles;
		SpinAnimation();
	}

	public void SetVibration(int doVibr)
	{
		_doVibr = doVibr;
	}

	
	void CheckForAccidentles()
	{
		if(!isAccidentless) return;
		_accidentlesCounter +=.33f;
		
		myAchievManager.UnlockAchievement(Achievements.Accidentless, _accidentlesCounter);
	}

	public void PauseInvokes()
	{
		CancelInvoke("ScoreCounter");
	}

	public void UnPauseInvokes()
	{
		// The first tick waits a full period, so resuming does not drain fuel at once.
		InvokeRepeating("ScoreCounter",scoreCounterRatio,scoreCounterRatio);
	}

	public void ScoreCounter()
	{
		if(didLose == false)
		{
			FuelLeak();
		}
	}

	public void FuelLeak()
	{
		if(myCameraMove.shiledCounter > 0)
		{
			myCameraMove.shiledCounter -= currFuelLeakSpeed;
			// The counter runs 0–100, so dividing by 100 gives the 0–1 fill.
			fuelRing.fillAmount = myCameraMove.shiledCounter/100f;
			fuelLevel.fillAmount = myCameraMove.shiledCounter/100f;
	
		}
		else
		{
			if(myCameraMove.myEffectsManager.myPlayerColl.shield ==true)
				myCameraMove.myEffectsManager.CancelBoostShield();
			_shieldCounter = 0;
			fuelRing.fillAmount = 0;
			fuelLevel.fillAmount = 0;
		}
	}

	public void EndOfGame()
	{
		Debug.Log("true lose from ScoreManager");
		GoogleServicesManager.UpdateHighScore(myScore);
	}

	public void Good(int i)
	{

		if(this.enabled)
		{
			SpinAnimation();
			Debug.Log("goood");
			if(myFuel >100)
			{
				myFuel =100;
			}
			mySoundManager.PlaySound(SoundsTypes.good);

			// Each unit is worth 20 points, e.g. Good(3) adds 60.
			myScore += i*20;
			AddMoney(1);
			UpdateLabels();
		}
	}

	public void SpinAnimation()
	{
		if(_tmpHo != null)
		{
			// Completing the previous spin returns the model to its start angle before the next
			// one begins.
			_tmpHo.Complete();
			_tmpHo.Kill();
		}
		_tmpHo = HOTween.To(model,.7f,"localEulerAngles",new Vector3(_modelStartPos.x + (360*_spinAmmount),_modelStartPos.y,_modelStartPos.z));
		// Flips between +1 and -1, so spins alternate +360° and -360° about x.
		_spinAmmount *=-1;
	}

	public IEnumerator DazeAnimation()
	{
		stars.active = true;
		var sequence = new Sequence();
		sequence.Append(HOTween.To(stars.transform,.2f , "localScale", new Vector3(1,1,1)));
		// _spinAmmountDaze rises if another hit comes within the second, giving a longer spin, and
		// resets to 1 afterwards; the three tweens last 1 s in total, matching the wait.
		sequence.Append(HOTween.To(stars.transform,.6f , "localEulerAngles", new Vector3(_dazeStartPos.x,_dazeStartPos.y + (720 * _spinAmmountDaze),_dazeStartPos.z)));
		sequence.Append(HOTween.To(stars.transform,.2f , "localScale", new Vector3(0,0,0)));
		sequence.Play();
		_spinAmmountDaze++;
		yield return new WaitForSeconds(1);

		stars.active = false;
		_spinAmmountDaze = 1;
	}

	public void AddMoney(int i)
	{
		cash += i;
		PlayerPrefs.SetInt("cash",cash);
	}

	public void Bad(int i)
	{
		if(_doVibr != 0)
			Handheld.Vibrate();
		myCameraMove.shiledCounter =0;
		if(isAccidentless)
			isAccidentless =false;
		StartCoroutine(DazeAnimation());
		mySoundManager.PlaySound(SoundsTypes.boom);
		// didPump records whether the one revive offer has already been used.
		if(didPump == false)
		{
			didPump = true;
			myResurectManager.NoFuel(0);
		}
		else
		{
			myResurectManager.NoFuel(1);
			EndOfGame();
		}

	}

	public void UpdateLabels()
	{
		TextMeshScore.text = myScore.ToString();
		TextMeshScoreOutline.text  = myScore.ToString();
		lblScore.text = myScore.ToString();


	}
}
