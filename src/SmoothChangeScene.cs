/*
 * Fades a full-screen image and an audio source in or out, using methods repeated through
 * InvokeRepeating. In hides the image and raises the volume to 1, and InNoVolume does the same but
 * stops at volume 0.3. Out darkens the screen, silences the audio and then loads a level. Each
 * fade step cancels the opposite fade so the two never fight.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SmoothChangeScene : MonoBehaviour
{
	public AudioSource myAudio ;
	public Image myDarkImage;
	int _myLevelInt ;
	
	public virtual void Out(int i)
	{
		Debug.Log("staram sie");
		// The repeat interval is the frame time at the moment of the call, not a per-frame update.
		InvokeRepeating("DarkenBackGround", 0, Time.deltaTime);
		_myLevelInt = i;
	}
	
	public virtual void In()
	{
		InvokeRepeating("AnissoBackGround", 0, Time.deltaTime);
	}
	public virtual void InNoVolume()
	{
		InvokeRepeating("AnissoBackGroundNoVolume", 0, Time.deltaTime);
	}
	
	public void DarkenBackGround()
	{
		float alpha;
		if (myDarkImage.color.a < 0.972549f)
		{
			CancelInvoke("AnissoBackGround");
			CancelInvoke("AnissoBackGroundNoVolume");
			// The target alpha sits above the threshold checked above, so the lerp crosses it
			// after some steps and the fade ends.
			alpha = Mathf.Lerp(myDarkImage.color.a, 0.98039216f, Time.deltaTime * 10);
			Color darkColor = myDarkImage.color;
			darkColor.a = alpha;
			myDarkImage.color = darkColor;
			myAudio.volume = Mathf.Lerp(myAudio.volume, 0, Time.deltaTime * 1.3f);
		}
		else
		{
			Color fullColor = myDarkImage.color;
			fullColor.a = 1;
			myDarkImage.color = fullColor;
			myAudio.volume = 0;
			CancelInvoke("DarkenBackGround");
			// The level loads only after alpha is snapped to 1 and the volume to 0.
			Application.LoadLevel(_myLevelInt);
		}
	}
	void AnissoBackGround()
	{
		float alpha;
		// Below 0.1 the image is snapped fully clear, because the lerp toward 0 would otherwise
		// never reach it exactly.
		if (myDarkImage.color.a > 0.1f)
		{
			CancelInvoke("DarkenBackGround");
			alpha = Mathf.Lerp(myDarkImage.color.a, 0, Time.deltaTime * 2);
			Color fadeColor = myDarkImage.color;
			fadeColor.a = alpha;
			myDarkImage.color = fadeColor;
			myAudio.volume = Mathf.Lerp(myAudio.volume, 1, Time.deltaTime * 2);
		}
		else
		{
			Color clearColor = myDarkImage.color;
			clearColor.a = 0;
			myDarkImage.color = clearColor;
			myAudio.volume = 1;
			CancelInvoke("AnissoBackGround");
		}
	}
		void AnissoBackGroundNoVolume()
	{
		float alpha;
		if (myDarkImage.color.a > 0.1f)
		{
			CancelInvoke("DarkenBackGround");
			alpha = Mathf.Lerp(myDarkImage.color.a, 0, Time.deltaTime * 2);
			Color fadeColor = myDarkImage.color;
			fadeColor.a = alpha;
			myDarkImage.color = fadeColor;
			myAudio.volume = Mathf.Lerp(myAudio.volume, 0.3f, Time.deltaTime * 2);
		}
		else
		{
			myAudio.volume = 0.3f;
			Color clearColor = myDarkImage.color;
			clearColor.a = 0;
			myDarkImage.color = clearColor;
			CancelInvoke("AnissoBackGroundNoVolume");
		}
	}

}
