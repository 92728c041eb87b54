/*
 * Cuts time scale, music volume, pitch and background alpha to a third, then eases them back.
 * SpeedUpTime repeats until time scale reaches 0.8, snaps to the saved values and stops itself.
 * Bad suppresses the "close" phrase, and _didShowText limits it to once per window, cleared by
 * SlowTimeCD.
 */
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

	public virtual void Start()
	{
		// This alpha is the baseline SpeedUpTime restores.
		_myVintageBgAlpha = myVintageBG.color.a;
	}

	public virtual void Bad()
	{
		_didBad = true;
	}

	public virtual void SlowBox()
	{
		Time.timeScale /= 3f;
		if (Time.timeScale != 1f)
		{
			myAchievManager.UnlockAchievement(Achievements.DodgeMaster, 1f);
		}
		_didBad = false;
		// Values are saved only once, so a second SlowBox before recovery keeps the originals, not
		// reduced ones.
		if (!_isPitchSaved)
		{
			_volumeLevel = myAudio.volume;
			_isPitchSaved = true;
			_pitchLevel = myAudio.pitch;
		}
		Color color = myVintageBG.color;
		// Time scale 1 becomes about 0.333, and volume 0.9 becomes 0.3.
		color.a = myVintageBG.color.a / 3f;
		myVintageBG.color = color;
		myAudio.volume = myAudio.volume / 3f;
		myAudio.pitch = myAudio.pitch / 3f;
		InvokeRepeating("SpeedUpTime", 0.3f, Time.deltaTime);
		StartCoroutine_Auto(SlowTimeCD());
	}

	public virtual void SpeedUpTime()
	{
		if (Time.timeScale < 0.8f)
		{
			// Each step moves a fraction deltaTime*4 of the gap, e.g. factor 0.08 takes 0.333 to
			// about 0.37.
			Time.timeScale = Mathf.Lerp(Time.timeScale, 1f, Time.deltaTime * 4f);
			myAudio.volume = Mathf.Lerp(myAudio.volume, _volumeLevel, Time.deltaTime * 4f);
			myAudio.pitch = Mathf.Lerp(myAudio.pitch, _pitchLevel, Time.deltaTime * 4f);
			Color color = myVintageBG.color;
			color.a = Mathf.Lerp(myVintageBG.color.a, _myVintageBgAlpha, Time.deltaTime * 4f);
			myVintageBG.color = color;
		}
		else
		{
			_isPitchSaved = false;
			Time.timeScale = 1f;
			myAudio.volume = _volumeLevel;
			myAudio.pitch = _pitchLevel;
			CancelInvoke("SpeedUpTime");
			Color color = myVintageBG.color;
			color.a = _myVintageBgAlpha;
			myVintageBG.color = color;
			if (!_didBad && !_didShowText)
			{
				mySwagManaager.SwaqThing("close");
				_didShowText = true;
			}
		}
	}

	public virtual IEnumerator SlowTimeCD()
	{
		// WaitForSeconds counts scaled time, so the slowdown stretches these waits.
		yield return new WaitForSeconds(2f);
		RecenlySlowed = true;
		yield return new WaitForSeconds(10f);
		RecenlySlowed = false;
		_didShowText = false;
	}
}
