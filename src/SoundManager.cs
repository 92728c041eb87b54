using System;
using UnityEngine;

[Serializable]
public class SoundManager : MonoBehaviour
{
	public AudioClip[] glassBreakSounds;

	public AudioClip[] whoopSounds;

	public AudioClip[] titleGetInSounds;

	public AudioClip[] powerUpsSounds;

	public AudioClip[] badSounds;

	public AudioClip shiledIn;

	public AudioClip shiledOut;

	public AudioSource[] myPlayers;

	public AudioSource myEnginePlayer;

	public GameObject myAudioPlayer;

	public int maxSoundsAtOnce;

	public AudioSource myCameraAudioSource;

	public float mainSoundVolume;

	public AudioClip normalTheme;

	public AudioClip eventTheme;

	private bool _isEventTheme;

	private bool _isMusicOn;

	private float _lastPlayTime;

	public SoundManager()
	{
		_isMusicOn = true;
	}

	public virtual void Start()
	{
		myCameraAudioSource = (GameObject.Find("bgPlayer").GetComponent(typeof(AudioSource)) as AudioSource);
		SpawnAudioPlayers();
	}

	public virtual void CheckAudio()
	{
		if (PlayerPrefs.GetInt("music", 1) == 0)
		{
			_isMusicOn = false;
			myCameraAudioSource.enabled = false;
			myEnginePlayer.enabled = false;
		}
		else
		{
			myEnginePlayer.enabled = true;
		}
	}

	public virtual void CheckAudio(bool tmpBool)
	{
		_isMusicOn = tmpBool;
		myCameraAudioSource.enabled = tmpBool;
		myEnginePlayer.enabled = tmpBool;
	}

	public virtual void EndOfIntro()
	{
		myCameraAudioSource.volume = 1f;
	}

	public virtual void ChangeTheme()
	{
		if (_isEventTheme)
		{
			myCameraAudioSource.clip = normalTheme;
			myCameraAudioSource.volume = mainSoundVolume;
			myCameraAudioSource.time = _lastPlayTime;
			_isEventTheme = false;
		}
		else
		{
			myCameraAudioSource.volume = 1f;
			_lastPlayTime = myCameraAudioSource.time;
			myCameraAudioSource.clip = eventTheme;
			_isEventTheme = true;
		}
		myCameraAudioSource.Play();
	}

	public virtual void SpawnAudioPlayers()
	{
		int i = 0;
		myPlayers = new AudioSource[maxSoundsAtOnce];
		GameObject gameObject = null;
		for (; i < maxSoundsAtOnce; i++)
		{
			gameObject = UnityEngine.Object.Instantiate(myAudioPlayer, this.gameObject.transform.position, this.gameObject.transform.rotation);
			gameObject.transform.parent = this.gameObject.transform;
			myPlayers[i] = (gameObject.GetComponent(typeof(AudioSource)) as AudioSource);
		}
	}

	public virtual void PlaySound(SoundsTypes e)
	{
		SoundManager soundManager = this;
		SoundsTypes soundsTypes = e;
		if (soundsTypes == SoundsTypes.breakGlass)
		{
			soundManager.PlaySoundFromArray(this.glassBreakSounds);
		}
		else if (soundsTypes == SoundsTypes.whoops)
		{
			soundManager.PlaySoundFromArray(this.whoopSounds);
		}
		else if (soundsTypes == SoundsTypes.textIn)
		{
			soundManager.PlaySoundFromArray(this.titleGetInSounds);
		}
		else if (soundsTypes == SoundsTypes.boom)
		{
			soundManager.PlaySoundFromArray(this.badSounds);
		}
		else if (soundsTypes == SoundsTypes.good)
		{
			soundManager.PlaySoundFromArray(this.powerUpsSounds);
		}
		else if (soundsTypes == SoundsTypes.shieldIn)
		{
			soundManager.PlaySignleSound(this.shiledIn);
		}
		else if (soundsTypes == SoundsTypes.shieldOut)
		{
			soundManager.PlaySignleSound(this.shiledOut);
		}
	}

	private void PlaySignleSound(AudioClip mySound)
	{
		int i = 0;
		if (!_isMusicOn)
		{
			return;
		}
		for (; i < myPlayers.Length; i++)
		{
			if (!myPlayers[i].isPlaying)
			{
				myPlayers[i].clip = mySound;
				myPlayers[i].Play();
				break;
			}
		}
	}

	private void PlaySoundFromArray(AudioClip[] myArray)
	{
		int i = 0;
		if (!_isMusicOn)
		{
			return;
		}
		for (; i < myPlayers.Length; i++)
		{
			int num = UnityEngine.Random.Range(0, myArray.Length);
			if (!myPlayers[i].isPlaying)
			{
				myPlayers[i].clip = myArray[num];
				myPlayers[i].Play();
				break;
			}
		}
	}

	public virtual void Main()
	{
	}
}
