/*
 * Turns touches into breaks. While doBarriers is on, a new touch destroys the Barrier-tagged
 * object under it; while doWeb is on, a moving touch destroys Pipe-tagged ones. EndEvent turns
 * each mode off by event name, and StartIntro shows the pipes intro for introTime seconds.
 */
using UnityEngine;

[System.Serializable]
public class BarrierManager : MonoBehaviour
{
	public bool doBarriers;
	public bool doWeb;
	public GameObject pipesIntro;
	public float introTime = 3;
	public SoundManager mySoundManager;

	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (doBarriers && touch.phase == TouchPhase.Began)
				BreakAt(touch.position, "Barrier");
			if (doWeb && touch.phase == TouchPhase.Moved)
				BreakAt(touch.position, "Pipe");
		}
	}

	void BreakAt(Vector2 point, string breakTag)
	{
		Ray ray = Camera.main.ScreenPointToRay(point);
		RaycastHit hit;
		// Only the nearest collider the ray meets is checked, so anything untagged in front keeps
		// the tagged object behind it whole.
		if (Physics.Raycast(ray, out hit) && hit.collider.tag == breakTag)
		{
			mySoundManager.PlaySound(SoundsTypes.breakGlass);
			Destroy(hit.collider.gameObject);
		}
	}

	public virtual void EndEvent(string eventName)
	{
		if (eventName == "barriers")
			doBarriers = false;
		else if (eventName == "pipes")
			doWeb = false;
	}

	public virtual void StartIntro()
	{
		pipesIntro.SetActive(true);
		Invoke("EndIntro", introTime);
	}

	void EndIntro()
	{
		pipesIntro.SetActive(false);
	}
}
