using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


[System.Serializable]
public class NewBehaviourScript : MonoBehaviour {

	public void Start()
	{
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	

}
