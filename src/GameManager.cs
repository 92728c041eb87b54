/*
 * Wires the gameplay components together and drives game speed and settings. On scene start it may
 * show an ad, applies the base speed to the player, camera, phantom and mesh generator, and
 * restores saved settings into the settings-panel controls and effects. Every five seconds SpeedUp
 * raises the player speed along the hardness curve, clamped between GameSpeed and maxGameSpeed.
 * The UI callbacks save each toggle as a 0/1 int, or the slider as a float, in PlayerPrefs and
 * apply it at once. StartGame enables the level, score, player-follow and mesh components.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

[System.Serializable]
public class GameManager : MonoBehaviour
{
	public ScoreManager myScoreManager;
	public NewSpawn mySpawner;
	public CameraMove myPlayerFollowMove;
	public rotatonMove myPlayerRotMove;
	public newProceduralmeshMaking myMeshGenereting;
	public LightAndEffects myLightScript;
	public CameraSmoothFollow myCameraFollow;
	public modelPhantom myPhantomFollow;
	public levelManager myLevelManager;
	public float _CurrentSpeed;
	public float maxGameSpeed;
	public SmoothChangeScene mySmoothChangeScene;
	public GameObject[] myModels;
	public Texture[] myTiles;
	public Material myMaterial;
	public AnimationCurve myHardnesCurve;
	private float _myEvaulationTime;
	public int myGameTime;
	public int GameSpeed;
	public Text noInternet;

	public Shader[] myShaders;

	public FastBloom myBloom;
	public Crease myCrease;
	public SoundManager mySoundManager;
	public Material[] myOutlinedMaterials;
	/// <summary>
	/// Static, so it keeps counting across scene reloads within one run of the app; it starts at 1
	/// and rises once per Start.
	/// </summary>
	[System.NonSerialized]
	public static int gamesPlayed = 1;

	public Slider sensitivtySlider;
	public Toggle musicToggle;
	public Toggle vibrToggle;
	public Toggle visualToggle;
	public Toggle bloomToggle;
	public Toggle creaseToggle;

	public void Start()
	{
		// Checked before the increment, so the values seen are 1, 2, 3, 4… and an ad is shown on
		// the 4th, 8th, 12th start when one is ready.
		if (Advertisement.isReady() && gamesPlayed % 4 == 0)
		
			Advertisement.Show();

		gamesPlayed++;

		Application.targetFrameRate = 60;

		mySmoothChangeScene.InNoVolume();
		UpdateGameSpeed();
		// First call after 5 s, then every 5 s; GetSpeed's step of 5/myGameTime relies on this
		// 5-second period.
		InvokeRepeating("SpeedUp", 5, 5);

		LoadPreferences();

		if (Advertisement.isSupported)
		{
			Advertisement.allowPrecache = true;
			Advertisement.Initialize("YOUR_ADS_GAME_ID", true);
		}
		//INITIAL SETTINGS PANEL
		sensitivtySlider.value = PlayerPrefs.GetFloat("sens",1.5f);
		// Missing keys default to 1 (on); IntToBool treats any nonzero value as true.
		musicToggle.isOn = IntToBool(PlayerPrefs.GetInt("music",1));
		vibrToggle.isOn = IntToBool(PlayerPrefs.GetInt("vibr",1));
		visualToggle.isOn = IntToBool(PlayerPrefs.GetInt("visual",1));
		if(PlayerPrefs.GetInt("crease",1) == 1)
		{
			creaseToggle.isOn =true;

			ChangeShadersForOutline(true);
		}
		else
		{
			creaseToggle.isOn = false;
			ChangeShadersForOutline(false);
		}

		if(PlayerPrefs.GetInt("bloom",1) == 1)
		{
			bloomToggle.isOn = true;
			myBloom.enabled = true;
		}
		else
		{
			bloomToggle.isOn = false;
			myBloom.enabled = false;
		}

		CheckForShadingSupport();
	}

	public void StartGame()
	{
		myLevelManager.enabled = true;
		myScoreManager.enabled = true;
		myPlayerFollowMove.enabled = true;
		myMeshGenereting.enabled = true;
	}

	/// <summary>
	/// Devices without a stencil buffer lose the crease toggle from the settings panel.
	/// </summary>
	void CheckForShadingSupport()
	{
		if(SystemInfo.supportsStencil == false)
		{
			creaseToggle.gameObject.active = false;
		}
	}

	/// <summary>
	/// Sets the base speeds: GameSpeed goes straight to rotation and forward speed, and camera and
	/// phantom get it divided by 60. The mesh ratio is divided in place, so each call scales it
	/// again; with maxGameSpeed 100 it is halved.
	/// </summary>
	public void UpdateGameSpeed()
	{
		_CurrentSpeed = GameSpeed;
		myPlayerRotMove.rotSpeed = myPlayerFollowMove.speed = GameSpeed;
		myMeshGenereting.speed = maxGameSpeed;
		myCameraFollow.speed = myPhantomFollow.speed = GameSpeed / 60f;
		myMeshGenereting.ratio = myMeshGenereting.ratio / (maxGameSpeed/50);
		// Float division because of 5f, e.g. GameSpeed 30 gives omega 6 on x and z.
		myMeshGenereting.omega.x = myMeshGenereting.omega.z = GameSpeed / 5f;

	}

	/// <summary>
	/// Each call advances the curve time by 5/myGameTime, so with 5-second calls the curve reaches
	/// time 1 after myGameTime seconds; e.g. myGameTime 300 gives a step of about 0.0167 and 60
	/// calls. Every call advances the time, so extra calls speed up the ramp, and myGameTime must
	/// not be 0.
	/// </summary>
	public float GetSpeed()
	{
		_myEvaulationTime += (5.0f / myGameTime) * 1f;

		Debug.Log(" ewaluacja " + _myEvaulationTime);
		Debug.Log(" wartosc walacja " + myHardnesCurve.Evaluate(_myEvaulationTime));
		Debug.Log(" wartosc " + myHardnesCurve.Evaluate(_myEvaulationTime) * (maxGameSpeed - GameSpeed));

		return myHardnesCurve.Evaluate(_myEvaulationTime) * (maxGameSpeed - GameSpeed);
	}

	public void SpeedUp()
	{
		// E.g. GameSpeed 30, maxGameSpeed 60, curve value 0.5: 30 + 0.5·30 = 45, kept within
		// 30–60.
		_CurrentSpeed = myPlayerFollowMove.speed = Mathf.Clamp(GameSpeed + GetSpeed(), GameSpeed,maxGameSpeed);

		myCameraFollow.speed = myPhantomFollow.speed = _CurrentSpeed / 60;
		myPlayerFollowMove.speed = _CurrentSpeed;
		// Rotation speed grows by a fixed amount each tick with no upper clamp.
		myPlayerRotMove.rotSpeed += .0005f * GameSpeed;
		myScoreManager.scoreSpeed += 1;
		myCameraFollow.speed = myPhantomFollow.speed = _CurrentSpeed / 60;
	}

	public void Play()
	{
		mySmoothChangeScene.Out(1);
	}

	public void Menu()
	{
		mySmoothChangeScene.Out(0);
	}

	/// <summary>
	/// Saves the slider under "sens" and applies it to rotation sensitivity right away.
	/// </summary>
	public void AccuracyChanged()
	{
		float sliderValue = sensitivtySlider.value;
		PlayerPrefs.SetFloat("sens",sliderValue);
		Debug.Log("changed accuracy " + sliderValue);
		myPlayerRotMove.sensitivity = sliderValue;
	}

	public void OnMusicToglle()
	{
		PlayerPrefs.SetInt("music",BoolToInt(musicToggle.isOn));
		mySoundManager.CheckAudio(musicToggle.isOn);
	}

	public void OnVibrToglle()
	{
		PlayerPrefs.SetInt("vibr",BoolToInt(vibrToggle.isOn));
		// The score manager skips Handheld.Vibrate while this value is 0.
		myScoreManager.SetVibration(BoolToInt(vibrToggle.isOn));

	}

	/// <summary>
	/// Only saves the preference; nothing else is applied here.
	/// </summary>
	public void OnVisualToglle()
	{
		PlayerPrefs.SetInt("visual",BoolToInt(visualToggle.isOn));
	}

	public void OnBloomToglle()
	{
		PlayerPrefs.SetInt("bloom",BoolToInt(bloomToggle.isOn));
		myBloom.enabled = bloomToggle.isOn;
	}

	public void OnCreaseToglle()
	{
		PlayerPrefs.SetInt("crease",BoolToInt(creaseToggle.isOn));
		myCrease.enabled = creaseToggle.isOn;
		ChangeShadersForOutline(creaseToggle.isOn);
	}

	/// <summary>
	/// Outline on switches every listed material to the "Standard" shader found by name; outline
	/// off switches them to myShaders[0].
	/// </summary>
	void ChangeShadersForOutline(bool outline)
	{
		for(int i =0; i < myOutlinedMaterials.Length; i++)
		{
			if(outline == false)
			{
				myOutlinedMaterials[i].shader = myShaders[0];
			}
			else
			{
				myOutlinedMaterials[i].shader = Shader.Find("Standard");
			}
		}
	}

	public int BoolToInt(bool b)
	{
		int v = 1;
		if(b == false)
		{
			v = 0;
		}
		return v;
	}

	public bool IntToBool(int i)
	{
		bool b = false;
		if(i != 0)
		{
			b = true;
		}
		return b;
	}

	/// <summary>
	/// Shows a reachability message, initializes ads if supported, then asks GoogleServicesManager
	/// to call OnConnect on this GameObject by name; OnConnect overwrites the label with the
	/// sign-in result.
	/// </summary>
	public void Connect()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			noInternet.text ="Succesfully connected :)";
		}
		else
		{
			noInternet.text ="No internet :<";
		}

		if (Advertisement.isSupported)
		{
			Advertisement.allowPrecache = true;
			Advertisement.Initialize("YOUR_ADS_GAME_ID", true);
		}
		else
		{
			Debug.Log("Platform not supported");
		}
		GoogleServicesManager.SetUpClient(this.gameObject,"OnConnect");
	}

	public void OnConnect (bool success) {
		if (!success) {
			noInternet.text = "Can't connect";
		} else {
			noInternet.text = "Succesfully connected :)";
		}
	}

	public void LoadPreferences()
	{
		// "SkyReaver" is used when no model has been saved yet.
		PickModel(PlayerPrefs.GetString("chosenModel","SkyReaver"));
	}

	/// <summary>
	/// With duplicate names the last match wins; with no match the texture stays unchanged.
	/// </summary>
	void PickTile(string name)
	{
		foreach(Texture i in myTiles)
		{

			if(i.name == name)
			{
				myMaterial.mainTexture = i;
			}
		}
	}

	/// <summary>
	/// Activates every model whose name matches; the others are not deactivated here.
	/// </summary>
	public void PickModel(string name)
	{
		foreach(GameObject i in myModels)
		{

			if(i.name == name)
			{
				i.active =true;
			}
		}
    }
	}
