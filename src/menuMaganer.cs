/*
 * Drives the main menu. Start copies saved PlayerPrefs settings into the UI controls, and each
 * control handler writes its change back and applies it to audio, bloom, outline shaders or
 * rotation sensitivity. Buttons open panels or leave the scene. Online services go through
 * Connect, which checks reachability, initializes ads and asks GoogleServicesManager to answer
 * through OnConnect. OnConnect then dims or brightens the social panel. Static flags keep the
 * connection attempt to once per run even when the menu scene is loaded again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

[System.Serializable]
public class menuMaganer : MonoBehaviour {
	
	public float sensitivity=1;//for rotation from accelorometer

	public Slider mySlider;
	public rotatonMove myRotMove;
	public SmoothChangeScene mySmoothChangeScene;

	public Slider sensitivtySlider;
	public Toggle musicToggle,vibrToggle,visualToggle,bloomToggle,creaseToggle;

	public Shader[] myShaders;
	

	public 	AudioSource myAudioSource;
	//for post processing
	public FastBloom myBloom;
	public Crease myCrease;

	//for changing during gameplay
	public Material[] myOutlinedMaterials;


	//Social Stuff
	//***************
	static private  bool _didTryToConnect=false;
	static private bool _isConnect=false;

	public GameObject socialPanel;
	public Text noInternet;
	public Text achievText,fameScoreText;
	public Image fameScoreImage,achievImage;

	//google Panel
	public  GameObject googlePanel;

	public GameObject CredtisPanel,CodePanel;

	public TileStats[] myTiles;
	public Material myTileMat;

	//Credits
	public void GetCode(){
		CodePanel.SetActive(true);
	}


	public void Start(){
		//for bloom deactivating bug
		myAudioSource = GameObject.Find("bgPlayer").GetComponent<AudioSource>();
		
		//Activatering services
		GoogleServicesManager.Activate();

		// Deactivating and reactivating the bloom object in the same frame runs its disable and
		// enable cycle once.
		myBloom.gameObject.active=false;myBloom.gameObject.active=true;

		//asking for google services
		if(!_didTryToConnect && IntToBool(PlayerPrefs.GetInt("services",1))){
			Connect ();
			_didTryToConnect=true;
		}
		else
			googlePanel.active=false;

		mySmoothChangeScene.In();

		// A saved sensitivity, or 1.5 when none is stored, replaces the field's initial 1 before
		// SetIntial puts it into the slider.
		sensitivity=PlayerPrefs.GetFloat("sens",1.5f);  
		SetIntial ();
	
	}


	public void OnGoogleSerivcesAsk(bool isAllowed){
		//asking for internet
		googlePanel.active=false;
		if(isAllowed)
			Connect ();
		_didTryToConnect=true;

		// Saved as 1 or 0, so after a refusal Start no longer connects by itself on later
		// launches.
		PlayerPrefs.SetInt("services",BoolToInt(isAllowed));
	}


	private void SetIntial(){

		// Falls back to the tile named "round"; a name that matches no tile leaves the material's
		// texture unchanged.
		PickTile(PlayerPrefs.GetString("chosenTile","round"));


	

		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		Application.targetFrameRate=60;

		sensitivtySlider.value=sensitivity;
		musicToggle.isOn=IntToBool(PlayerPrefs.GetInt("music",1));
		vibrToggle.isOn=IntToBool(PlayerPrefs.GetInt("vibr",1));
		visualToggle.isOn=IntToBool(PlayerPrefs.GetInt("visual",1));

		// This must run before "crease" is read. Without stencil support it hides the toggle and
		// saves 0, so the branch below picks the non-outline shader.
		CheckForShadingSupport ();
		if(PlayerPrefs.GetInt("crease",1)==1){creaseToggle.isOn=true;ChangeShadersForOutline(true);}
		else{creaseToggle.isOn=false;ChangeShadersForOutline(false);}
		
		if(PlayerPrefs.GetInt("bloom",1)==1){bloomToggle.isOn=true;myBloom.enabled=true;}
		else{bloomToggle.isOn=false;myBloom.enabled=false;}


	}


	public void Update(){
		
	}
	public void Play(){
		mySmoothChangeScene.Out(1);

	}
	public void Shop(){
		mySmoothChangeScene.Out(2);

	}
	public void Exit(){
		
		Application.Quit();
	}
	public void Menu(){
		Application.LoadLevel(0);
	}
	public void SocialPanelShow(){socialPanel.active=true;}
	public void SocialPanelHide(){socialPanel.active=false;}

	private void CheckForShadingSupport(){//shading крутые шейдры
		if(SystemInfo.supportsStencil==false){
			creaseToggle.gameObject.active=false;
			PlayerPrefs.SetInt("crease",0);
		}
	}


	public void OnConnect(bool success) {
			
		_isConnect = success;

		// On failure the texts drop to alpha 100/255 and the images to 30/255. On success the
		// texts become opaque, the images go to 130/255 and "internet" is saved as 1.
		if (!_isConnect){
			
			noInternet.text="Can't connect";

			achievText.color = new Color(achievText.color.r, achievText.color.g, achievText.color.b, 100f / 255f);
			fameScoreText.color = new Color(fameScoreText.color.r, fameScoreText.color.g, fameScoreText.color.b, 100f / 255f);
			fameScoreImage.color = new Color(fameScoreImage.color.r, fameScoreImage.color.g, fameScoreImage.color.b, 30f / 255f);
			achievImage.color = new Color(achievImage.color.r, achievImage.color.g, achievImage.color.b, 30f / 255f);

		} else {

			noInternet.text="Succesfully connected :)";

			achievText.color = new Color(achievText.color.r, achievText.color.g, achievText.color.b, 1);
			fameScoreText.color = new Color(fameScoreText.color.r, fameScoreText.color.g, fameScoreText.color.b, 1);
			fameScoreImage.color = new Color(fameScoreImage.color.r, fameScoreImage.color.g, fameScoreImage.color.b, 130f / 255f);
			achievImage.color = new Color(achievImage.color.r, achievImage.color.g, achievImage.color.b, 130f / 255f);
			PlayerPrefs.SetInt("internet",1);
		}

	}

	public void Connect () {

		// Reports success as soon as the network is reachable, before the services reply.
		// OnConnect, passed here by name as the callback, later replaces the text with the result
		// it gets.
		if (Application.internetReachability != NetworkReachability.NotReachable) {

			noInternet.text="Succesfully connected :)";

			if (Advertisement.isSupported) {
				Advertisement.allowPrecache = true;
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", true); 

			} else {
				Debug.Log("Platform not supported");
			}

			GoogleServicesManager.SetUpClient(gameObject, "OnConnect");

		} else {
			noInternet.text="No internet :<";
		}
	}



	public void ShowAchieves() // Show all achievements.
	{
			GoogleServicesManager.ShowAchieves();

	}
	public void FameScore() {
		
			GoogleServicesManager.ShowScores();
		
	}
	public void AccuracyChanged(float f){
		sensitivity = f;
		PlayerPrefs.SetFloat("sens",f);
		myRotMove.sensitivity = sensitivity;
	}
	public void OnMusicToglle(bool b){
		PlayerPrefs.SetInt("music",BoolToInt(musicToggle.isOn));
		myAudioSource.enabled = musicToggle.isOn;
	}
	public void OnVibrToglle(bool b){
		PlayerPrefs.SetInt("vibr",BoolToInt(vibrToggle.isOn));
	}
	public void OnVisualToglle(bool b){
		PlayerPrefs.SetInt("visual",BoolToInt(visualToggle.isOn));
	}
	public void OnBloomToglle(bool b) {
			PlayerPrefs.SetInt("bloom",BoolToInt(bloomToggle.isOn));
			myBloom.enabled = bloomToggle.isOn;
			
	}
	public void OnCreaseToglle()//for outlines
	{
		
			PlayerPrefs.SetInt("crease",BoolToInt(creaseToggle.isOn));
			myCrease.enabled = creaseToggle.isOn;
			ChangeShadersForOutline(creaseToggle.isOn);
	}

	private  void ChangeShadersForOutline(bool outline)//for outlines
	{
		// Outline off assigns the first entry of myShaders to every listed material; outline on
		// switches them to the built-in "Standard" shader found by name.
		for(int i=0 ; i<myOutlinedMaterials.Length ; i++)
			if(outline == false)
				myOutlinedMaterials[i].shader = myShaders[0];
			else
				myOutlinedMaterials[i].shader = Shader.Find("Standard");
	}
	//Bools

	public int  BoolToInt(bool b){
		// True maps to 1 and false to 0, and IntToBool treats any nonzero value as true, so
		// settings round-trip through PlayerPrefs integers.
		int i = 1;
		if(!b)
			i=0;
		return i;
	}
	public bool IntToBool(int i){
		bool b = false;
		if(i != 0)
			b = true;
		return b;
	}
	//CREDITS
	public void OnCredtisClick(){
		CredtisPanel.active=true;
	}
	public void OnCredtisQuitClick(){
		CredtisPanel.active=false;
	}


	//new Tiles
	public void PickTile(string name){



		// Linear search by tileName: the first match sets the texture and later duplicates are
		// ignored.
		for(int i = 0;i<myTiles.Length;i++){
			if(myTiles[i].tileName == name){
				myTileMat.mainTexture = myTiles[i].myTexture;
				break;
			}



		}



	}




}
