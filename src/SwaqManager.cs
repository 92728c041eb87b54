/*
 * Shows a random phrase through NiceText. SwaqThing maps "normal", "close" and "strange" to their
 * arrays and ignores any other event; the int overload appends the number, e.g. "Great 5!".
 */
using System;
using UnityEngine;

[Serializable]
public class SwaqManager : MonoBehaviour
{
	public NiceText myNiceText;

	public string[] slowTextArray;

	public string[] strangeTextArray;

	public string[] niceTextArray;

	public virtual void Start()
	{
	}

	/// <summary>
	/// This always uses the strange phrases.
	/// </summary>
	public virtual void RandomNiceText()
	{
		SwaqThing("strange");
	}

	public virtual void SwaqThing(string @event)
	{
		if (@event != "normal")
		{
			if (@event != "close")
			{
				if (@event == "strange")
				{
					myNiceText.NiceTextShow(GetRandomFromArray(strangeTextArray));
				}
			}
			else
			{
				myNiceText.NiceTextShow(GetRandomFromArray(slowTextArray));
			}
		}
		else
		{
			myNiceText.NiceTextShow(GetRandomFromArray(niceTextArray));
		}
	}

	public virtual void SwaqThing(int number)
	{
		myNiceText.NiceTextShow(GetRandomFromArray(niceTextArray) + " " + number + "!");
	}

	public virtual string GetRandomFromArray(string[] myArray)
	{
		return myArray[UnityEngine.Random.RandomRange(0, myArray.Length)];
	}
}
