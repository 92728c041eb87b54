/*
 * A one-shot marker that the player passes. It tells the levelManager found in the scene that the
 * named level is being entered or left, then removes itself.
 */
using UnityEngine;

[System.Serializable]
public class levelInfo : MonoBehaviour
{
	public string levelName;
	public bool isStart;

	public virtual void Set(string name, bool start)
	{
		levelName = name;
		isStart = start;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag != "Player")
			return;

		levelManager myLevelManager = FindObjectOfType<levelManager>();
		if (isStart)
			myLevelManager.EnteringEvent(levelName);
		else
			myLevelManager.ExitEvent(levelName);
		Destroy(gameObject);
	}
}
