using UnityEngine;

[System.Serializable]
public class AchievManager : MonoBehaviour
{
	//progress 0..1, reported as a percentage under the achievement's name
	public virtual void UnlockAchievement(Achievements achievement, float progress)
	{
		Social.ReportProgress(achievement.ToString(), progress * 100, delegate(bool success) { });
	}
}
