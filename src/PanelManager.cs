/*
 * Shows and hides overlay panels while pausing gameplay. Showing a panel fades a background image
 * toward opaque and brings the music pitch down to 0; hiding fades the image out and brings the
 * pitch back to 1. Both fades run as repeating invokes that cancel themselves when done.
 * PauseBackground stops the gameplay invokes and disables the gameplay components, and
 * UnPauseBackground reverses it. The Res variants use the death image, the others the standard
 * image kept in Start.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PanelManager : MonoBehaviour
{
	public Image _myBgImage, _myStandardImage, _myDeadImage;
	public GameObject TrueLoseItPanel;
	public Image TimeBar;
	private float _timer;
	public float TimeCountDown;
	public bestIntepretor myInterpretor;
	public LightAndEffects myLightScript;
	public NewSpawn mySpawnScript;
	public rotatonMove myRotationMove;
	public PlayerColl myPlayerColl;
	public newProceduralmeshMaking myMeshGenerator;
	public CameraMove myPlayerMove;
	public ScoreManager myScoreManger;
	public levelManager myLevelManager;
	public AudioSource myAudio;
	public AudioSource myEngingeAudio;

	public void Start()
	{
		// Keeps the inspector image so the standard variants can switch back after the death image
		// was used.
		_myStandardImage = _myBgImage;
	}

	public void ShowResPanel(GameObject panel)
	{
		_myBgImage = _myDeadImage;
		BackGroundFunction(0);
		panel.active = true;
		PauseBackground();
	}

	public void HideResPanel(GameObject panel)
	{
		_myBgImage =_myDeadImage;
		BackGroundFunction(1);
		panel.active = false;
		UnPauseBackground();
	}

	public void ShowPanel(GameObject panel)
	{
		_myBgImage = _myStandardImage;
		BackGroundFunction(0);
		panel.active = true;
		PauseBackground();

	}

	public void HidePanel(GameObject panel)
	{
		_myBgImage = _myStandardImage;
		BackGroundFunction(1);
		panel.active = false;
		UnPauseBackground();
	}

	public void Pause(GameObject panel)
	{
		panel.active =true;

		PauseBackground();
	}

	public void UnPause(GameObject panel)
	{
		panel.active = false;

		UnPauseBackground();
	}

	/// <summary>
	/// 0 darkens and 1 clears; the opposite fade is cancelled first so two fades never fight over
	/// the alpha.
	/// </summary>
	public void BackGroundFunction(int i)
	{
		string tmpFunctionName =null;
		if(i == 0)
		{
			tmpFunctionName = "DarkenBackGround";
			CancelInvoke("AnissoBackGround");
		}else
		{
			tmpFunctionName ="AnissoBackGround";
			CancelInvoke("DarkenBackGround");
		}

		// Repeats about once per frame, using the frame time at the moment of the call.
		InvokeRepeating(tmpFunctionName,0,Time.deltaTime);
	}

	public void DarkenBackGround()
	{
		_myBgImage.enabled = true;
		// Lerping toward 0.98 crosses the 0.9725 threshold in finite time, after which alpha is
		// set to 1 and the fade stops; at 60 fps each step closes about 3% of the gap.
		if(_myBgImage.color.a < .972549f)
		{
			float alpha = Mathf.Lerp(_myBgImage.color.a,.98039216f,Time.deltaTime*2f);
			Color tmpColor = _myBgImage.color;
			tmpColor.a = alpha;
			_myBgImage.color = tmpColor;
			myAudio.pitch = Mathf.Lerp(myAudio.pitch,0,Time.deltaTime * 2);
			// Engine pitch follows the music pitch while darkening.
			myEngingeAudio.pitch = myAudio.pitch;
		}
		else
		{
			Color tmpColor = _myBgImage.color;
			tmpColor.a = 1;
			_myBgImage.color = tmpColor;
			myAudio.pitch = 0;
			myEngingeAudio.pitch = 0;
			CancelInvoke("DarkenBackGround");
		}
	}

	void AnissoBackGround()
	{
	
		// Once alpha is at or below 0.1 it is set to 0, the image is disabled and pitch returns to
		// 1.
		if(_myBgImage.color.a > .1f)
		{
			float alpha = Mathf.Lerp(_myBgImage.color.a,0,Time.deltaTime*2f);
			Color tmpColor = _myBgImage.color;
			tmpColor.a = alpha;
			_myBgImage.color = tmpColor;
			myAudio.pitch = Mathf.Lerp(myAudio.pitch,1,Time.deltaTime * 2);
		}
		else
		{
			_myBgImage.enabled = false;
			Color tmpColor = _myBgImage.color;
			tmpColor.a = 0;
			_myBgImage.color = tmpColor;
			myAudio.pitch = 1;
			CancelInvoke("AnissoBackGround");
		}
	}

	public void PauseBackground()
	{
		Debug.Log("pased");
		// Invokes are cancelled explicitly, because disabling a MonoBehaviour does not stop its
		// Invoke or InvokeRepeating calls.
		myMeshGenerator.PauseInvokes();
		mySpawnScript.PauseInvokes();
		myScoreManger.PauseInvokes();
		myLevelManager.Pause();
		myLightScript.enabled = false;
		mySpawnScript.enabled = false;
		myRotationMove.enabled = false;
		myPlayerColl.enabled = false;
		myMeshGenerator.enabled = false;
		myPlayerMove.enabled = false;
	}

	public void UnPauseBackground()
	{
		Debug.Log("Unpased");
		myLevelManager.UnPause();
		myMeshGenerator.UnPauseInvokes();
		mySpawnScript.UnPauseInvokes();
		myScoreManger.UnPauseInvokes();
		myLightScript.enabled = true;
		mySpawnScript.enabled = true;
		myRotationMove.enabled = true;
		myPlayerColl.enabled = true;
		myMeshGenerator.enabled = true;
		myPlayerMove.enabled = true;
	}
}
