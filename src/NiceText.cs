/*
 * Shows a message with a randomly chosen animation and the textIn sound, then hides it and clears
 * it 3.6 seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[System.Serializable]
public class NiceText : MonoBehaviour 
{
	public Text myText;
	public Animator myAnimator;
	public int animatorCount;
	public SoundManager myMusicManager;



	public void NiceTextShow(string myString)
	{
		myText.text = myString;
		// Cancels any pending clear, so an earlier message cannot wipe this one early.
		StopAllCoroutines();
		StartCoroutine(AcitvateText());
		myMusicManager.PlaySound(SoundsTypes.textIn);
	}

	private IEnumerator AcitvateText()
	{
		myAnimator.SetInteger("show", Random.RandomRange(0,animatorCount));
		yield return new WaitForSeconds(3.6f);
		myAnimator.SetInteger("show", -1);
		myText.text = String.Empty;
	}
}
