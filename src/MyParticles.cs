/*
 * Spawns a copy of myParticle at this object's position, ratio times per second, until it sees
 * isPaused set; the coroutine then ends and does not restart.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
 
[System.Serializable]
public class MyParticles : MonoBehaviour 
{
	public GameObject myParticle;
	public bool isPaused;
	public int ratio;
	
	public void Start()
	{
		StartCoroutine(StartEmit());
		
	}
	
	public IEnumerator StartEmit()
	{
		while (!isPaused)
		{
			Instantiate(myParticle, this.gameObject.transform.position, myParticle.transform.rotation);
			yield return new WaitForSeconds(1f/ratio);
		}

	}
}
