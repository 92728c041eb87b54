using System;
using UnityEngine;

[Serializable]
public class SwaqManager : MonoBehaviour
{
	public NiceText myNiceText;

	public string[] slowTextArray;

	public string[] strangeTextArray;

	public string[] niceTextArray;

	public SwaqManager()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void RandomNiceText()
	{
		SwaqThing("strange");
	}

	public virtual void SwaqThing(string @event)
	{
		string text = @event;
		string text2 = text;
		if (!(text2 == "normal"))
		{
			if (!(text2 == "close"))
			{
				if (text2 == "strange")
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
		myNiceText.NiceTextShow(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(GetRandomFromArray(niceTextArray), " "), (object)number), "!"));
	}

	public virtual string GetRandomFromArray(string[] myArray)
	{
		int num = UnityEngine.Random.RandomRange(0, myArray.Length);
		return myArray[num];
	}

	public virtual void Main()
	{
	}
}
