/*
 * Wraps the Social API: sign-in with its result sent to a listener method by message, the
 * achievement and leaderboard screens, and score reports to the HighScores board.
 */
using UnityEngine;

public static class GoogleServicesManager
{
	public const string leaderboardId = "HighScores";

	public static void Activate()
	{
	}

	//signs in and sends method(success) to the listener
	public static void SetUpClient(GameObject listener, string method)
	{
		Social.localUser.Authenticate(delegate(bool success) {
			listener.SendMessage(method, success);
		});
	}

	public static void ShowAchieves()
	{
		Social.ShowAchievementsUI();
	}

	public static void ShowScores()
	{
		Social.ShowLeaderboardUI();
	}

	public static void UpdateHighScore(int score)
	{
		Social.ReportScore(score, leaderboardId, delegate(bool success) { });
	}
}
