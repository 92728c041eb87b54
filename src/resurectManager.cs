/*
 * Runs the revive sequence after a loss. NoFuel(0) shows the tap panel and polls PumpIt, where
 * touches add fuel to a ring that leaks faster over time. Passing 84% the first time raises the
 * goal and eases the ring down; passing it again revives with a shield. Running dry calls
 * NoFuel(1), which ends the game and starts the countdown bar, and a finished ad revives the
 * player instead.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class resurectManager : MonoBehaviour {

	public ScoreManager myScoreManager;
	int _myTaps;
	public Text myTapLabel;
	public GameObject PumpItPanel;

	public float fuelTapAdd;
	public float _myPower;

	public Image myPowerRing;
	public float needPower,powerLeak;

	bool isReseting = true;
	int powerCounter = 0;

	public GameObject TrueLoseItPanel;
	public Image TimeBar;
	private float _timer;
	public float TimeCountDown;

	public GameObject watchAdButton;
	public Text watchAdInfo;

	public PanelManager myPanelManager;

	public EffectManager myEffectManager;//for shields 

	//for ads
	public AddsManager myAddsManager;

	public void Start(){
		_timer = TimeCountDown;
		_myPower = needPower;
	}

	public void TimeBarCounter(){//timer for result to true lose

		// Ticks once a second. With TimeCountDown 5 the bar goes 640, 480, 320, 160, 0 of 800
		// units, and the next tick cancels itself.
		if(_timer > 0.3f){
			_timer-=1;
		}else
		{
			CancelInvoke("TimeBarCounter");
			_timer=0;
		}
		TimeBar.rectTransform.sizeDelta = new Vector2((1.0f*_timer/TimeCountDown)*800, TimeBar.rectTransform.rect.height);
	
	}





	public void PumpIt(){
		// While resetting, taps are ignored and power eases down; a touch counts only in the frame
		// it begins.
		if(isReseting)
			ResetAnim();
		else{
			for(int i =0;i<Input.touchCount;i++)
				if (Input.GetTouch(i).phase == TouchPhase.Began){
					_myPower +=fuelTapAdd;
					_myTaps++;
					myTapLabel.text=_myTaps.ToString ();}
		}
		UpdatePowerRing();
	}



	public void  WatchAdd() {
		myAddsManager.ShowAd(gameObject);
	}

	public void OnAddFinished(){//when watching add finished
		
		//activating shield
		StartCoroutine(myEffectManager.ActivateShield());
		
		CancelInvoke("PumpIt");
		myScoreManager.didLose = false;
		Debug.Log("wskzreszam bo obejrzalem");
		myPanelManager.HideResPanel(TrueLoseItPanel);
		myScoreManager.Good(10);
		watchAdButton.active=false;
		watchAdInfo.text = ":( :( :(";
	}

	public void NoFuel(int maze){ //from  updatepower 0 and from maze
		switch(maze){
		case 0:
				myPanelManager.ShowResPanel(PumpItPanel);
				// The repeat rate is the frame time at this moment, so PumpIt runs about once per
				// frame.
				InvokeRepeating("PumpIt",0.5f,Time.deltaTime);
			break;
		case 1:
				Debug.Log ("true lose from maze");
					if(PumpItPanel.active)
						PumpItPanel.active = false;
						myScoreManager.EndOfGame();
						myPanelManager.ShowResPanel(TrueLoseItPanel);
						_timer = TimeCountDown;
						InvokeRepeating("TimeBarCounter",0,1);
			break;
				
		}
	}

	public void UpdatePowerRing(){
		// powerLeak itself rises by Time.deltaTime on every call, so the drain speeds up the
		// longer the panel stays open.
		_myPower -=powerLeak*Time.deltaTime;
		powerLeak +=1*Time.deltaTime;

		if(_myPower < 0){
			myPowerRing.fillAmount = 0;
			Debug.Log ("true lose from power ring");
			NoFuel(1);
			CancelInvoke("PumpIt");
		}else{
			myPowerRing.fillAmount = _myPower/needPower*1f;
		



		// The first pass above 84% multiplies needPower and powerLeak by 1.5 and eases power back
		// toward 20%; the second pass revives.
		if(_myPower > 0.84f*needPower){
			if(powerCounter!=1)
			{
				powerCounter++;
				ResetPowerRing();
			}else{
				StartCoroutine(myEffectManager.ActivateShield());
				CancelInvoke("PumpIt");
				myScoreManager.didLose = false;
				Debug.Log("wskzreszam bo wygralem");
				myPanelManager.HideResPanel(PumpItPanel);
				myScoreManager.Good(2);
			}
		}
		}
	
	}

	public void ResetPowerRing(){
		
		isReseting = true;

		needPower*=1.5f;
		powerLeak*=1.5f;
		
	}

	public void ResetAnim (){
		_myPower=Mathf.Lerp(_myPower,0.2f*needPower,Time.deltaTime*5);

		if(_myPower < 0.21f*needPower)
			isReseting=false;

	}
}
