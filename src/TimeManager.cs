using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TimeManager : MonoBehaviour
{
	public AudioSource myAudio;

	private float _volumeLevel;

	private float _pitchLevel;

	private bool _isPitchSaved;

	public bool RecenlySlowed;

	public Image myVintageBG;

	private float _myVintageBgAlpha;

	public SwaqManager mySwagManaager;

	private bool _didBad;

	private bool _didShowText;

	public AchievManager myAchievManager;

	public TimeManager()
	{
	}

	public virtual void Start()
	{
		_myVintageBgAlpha = myVintageBG.color.a;
	}

	public virtual void Bad()
	{
		_didBad = true;
	}

	public virtual void SlowBox()
	{
		UnityEngine.Time.timeScale /= 3f;
		if (UnityEngine.Time.timeScale != 1f)
		{
			myAchievManager.UnlockAchievement(Achievements.DodgeMaster, 1f);
		}
		_didBad = false;
		if (!_isPitchSaved)
		{
			_volumeLevel = myAudio.volume;
			_isPitchSaved = true;
			_pitchLevel = myAudio.pitch;
		}
		float num = myVintageBG.color.a / 3f;
		Color color = myVintageBG.color;
		color.a = num;
		myVintageBG.color = color;
		myAudio.volume = myAudio.volume / 3f;
		myAudio.pitch = myAudio.pitch / 3f;
		InvokeRepeating("SpeedUpTime", 0.3f, UnityEngine.Time.deltaTime);
		StartCoroutine_Auto(SlowTimeCD());
	}

	public virtual void SpeedUpTime()
	{
		if (UnityEngine.Time.timeScale < 0.8f)
		{
			UnityEngine.Time.timeScale = Mathf.Lerp(UnityEngine.Time.timeScale, 1f, UnityEngine.Time.deltaTime * 4f);
			myAudio.volume = Mathf.Lerp(myAudio.volume, _volumeLevel, UnityEngine.Time.deltaTime * 4f);
			myAudio.pitch = Mathf.Lerp(myAudio.pitch, _pitchLevel, UnityEngine.Time.deltaTime * 4f);
			float a = Mathf.Lerp(myVintageBG.color.a, _myVintageBgAlpha, UnityEngine.Time.deltaTime * 4f);
			Color color = myVintageBG.color;
			color.a = a;
			myVintageBG.color = color;
		}
		else
		{
			_isPitchSaved = false;
			UnityEngine.Time.timeScale = 1f;
			myAudio.volume = _volumeLevel;
			myAudio.pitch = _pitchLevel;
			CancelInvoke("SpeedUpTime");
			float a2 = _myVintageBgAlpha;
			Color color3 = myVintageBG.color;
			color3.a = a2;
			myVintageBG.color = color3;
			if (!_didBad && !_didShowText)
			{
				mySwagManaager.SwaqThing("close");
				_didShowText = true;
			}
		}
	}

	public virtual IEnumerator SlowTimeCD()
	{
		yield return new WaitForSeconds(2f);
		RecenlySlowed = true;
		yield return new WaitForSeconds(10f);
		RecenlySlowed = false;
		_didShowText = false;
	}

	public virtual void Main()
	{
	}
}
