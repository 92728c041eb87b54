/*
 * Sets a text line and fires its animator's in and out triggers, activating the object before the
 * in trigger.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FlippingText : MonoBehaviour
{
	public Text myText;
	public Animator myAnimator;

	public virtual void SetText(string text)
	{
		myText.text = text;
	}

	public virtual void AnimIn()
	{
		gameObject.SetActive(true);
		myAnimator.SetTrigger("in");
	}

	public virtual void AnimOut()
	{
		myAnimator.SetTrigger("out");
		gameObject.SetActive(false);
	}
}
