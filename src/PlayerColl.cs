/*
 * While the component is enabled, sorts what the player's trigger meets by tag. A Gem scores one
 * and is removed. A mine, barrier or pipe breaks if the shield is up; otherwise the loss goes to
 * TimeManager and ScoreManager. A NearMiss slows time unless it was slowed recently.
 */
using UnityEngine;

[System.Serializable]
public class PlayerColl : MonoBehaviour
{
	public bool shield;
	public ScoreManager myScoreManager;
	public TimeManager myTimeManager;
	public SoundManager mySoundManager;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!enabled)
			return;

		string otherTag = other.tag;
		if (otherTag == "Gem")
		{
			myScoreManager.Good(1);
			Destroy(other.gameObject);
		}
		else if (otherTag == "Mine" || otherTag == "BigMine" || otherTag == "Barrier" || otherTag == "Pipe")
		{
			if (shield)
			{
				mySoundManager.PlaySound(SoundsTypes.breakGlass);
				Destroy(other.gameObject);
			}
			else
			{
				myTimeManager.Bad();
				myScoreManager.didLose = true;
				myScoreManager.Bad(1);
			}
		}
		else if (otherTag == "NearMiss")
		{
			if (!myTimeManager.RecenlySlowed)
				myTimeManager.SlowBox();
		}
	}
}
