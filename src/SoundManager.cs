/*
 * Plays short effect clips through a pool of child AudioSources and drives background music on the
 * "bgPlayer" source. Start finds that music source and spawns the pool, and PlaySound turns a
 * SoundsTypes value into a clip, or a random clip from an array, for the first idle pool source.
 * Both CheckAudio overloads write the shared _isMusicOn flag, which silences effects when false.
 * ChangeTheme switches between the normal and event themes and remembers where the normal theme
 * stopped.
 */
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

	private bool _isMusicOn = true;

	private float _lastPlayTime;

	public virtual void Start()
	{
		// Start must run before ChangeTheme, EndOfIntro or either CheckAudio, since they all use
		// this source.
		myCameraAudioSource = GameObject.Find("bgPlayer").GetComponent<AudioSource>();
		SpawnAudioPlayers();
	}

	public virtual void CheckAudio()
	{
		// A missing "music" key counts as 1, so only a stored 0 turns sound off; the else branch
		// re-enables only the engine source.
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

	public virtual void CheckAudio(bool musicOn)
	{
		_isMusicOn = musicOn;
		myCameraAudioSource.enabled = musicOn;
		myEnginePlayer.enabled = musicOn;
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
			// The normal theme's position is saved so it resumes there, e.g. leaving at 42.5s
			// returns to 42.5s; the event theme always restarts.
			_lastPlayTime = myCameraAudioSource.time;
			myCameraAudioSource.clip = eventTheme;
			_isEventTheme = true;
		}
		myCameraAudioSource.Play();
	}

	public virtual void SpawnAudioPlayers()
	{
		// The pool size is fixed here, so later changes to maxSoundsAtOnce have no effect.
		myPlayers = new AudioSource[maxSoundsAtOnce];
		for (int i = 0; i < maxSoundsAtOnce; i++)
		{
			GameObject player = Instantiate(myAudioPlayer, transform.position, transform.rotation);
			player.transform.parent = transform;
			myPlayers[i] = player.GetComponent<AudioSource>();
		}
	}

	public virtual void PlaySound(SoundsTypes e)
	{
		if (e == SoundsTypes.breakGlass)
		{
			PlaySoundFromArray(glassBreakSounds);
		}
		else if (e == SoundsTypes.whoops)
		{
			PlaySoundFromArray(whoopSounds);
		}
		else if (e == SoundsTypes.textIn)
		{
			PlaySoundFromArray(titleGetInSounds);
		}
		else if (e == SoundsTypes.boom)
		{
			PlaySoundFromArray(badSounds);
		}
		else if (e == SoundsTypes.good)
		{
			PlaySoundFromArray(powerUpsSounds);
		}
		else if (e == SoundsTypes.shieldIn)
		{
			PlaySignleSound(shiledIn);
		}
		else if (e == SoundsTypes.shieldOut)
		{
			PlaySignleSound(shiledOut);
		}
	}

	private void PlaySignleSound(AudioClip mySound)
	{
		if (!_isMusicOn)
		{
			return;
		}
		// If every pool source is busy, the sound is dropped rather than queued.
		for (int i = 0; i < myPlayers.Length; i++)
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
		if (!_isMusicOn)
		{
			return;
		}
		for (int i = 0; i < myPlayers.Length; i++)
		{
			// The int Range excludes its maximum, giving indices 0 to Length-1.
			int clipIndex = UnityEngine.Random.Range(0, myArray.Length);
			if (!myPlayers[i].isPlaying)
			{
				myPlayers[i].clip = myArray[clipIndex];
				myPlayers[i].Play();
				break;
			}
		}
	}
}
