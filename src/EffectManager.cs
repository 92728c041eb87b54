/*
 * Raises and drops the player's shield, keeping PlayerColl's shield flag, the shield object and
 * the in and out sounds in step. ActivateShield, run as a coroutine, waits one frame, sets
 * CameraMove's counter to 100 and then raises the shield.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EffectManager : MonoBehaviour
{
	public PlayerColl myPlayerColl;
	public GameObject myShield;
	public SoundManager mySoundManager;
	public CameraMove myCameraMove;

	public virtual void StartBoostShield()
	{
		myPlayerColl.shield = true;
		myShield.SetActive(true);
		mySoundManager.PlaySound(SoundsTypes.shieldIn);
	}

	public virtual void CancelBoostShield()
	{
		myPlayerColl.shield = false;
		myShield.SetActive(false);
		mySoundManager.PlaySound(SoundsTypes.shieldOut);
	}

	//after a resurrection: full fuel ring and a shield until ScoreManager.FuelLeak drains it
	public virtual IEnumerator ActivateShield()
	{
		yield return null;
		myCameraMove.shiledCounter = 100;
		StartBoostShield();
	}
}
