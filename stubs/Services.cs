// Stand-in for the engine's social API (UnityEngine.Social) and ad service (UnityEngine.Advertisements): kept in memory, shown as printed lines.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public class LocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			if (callback != null) callback(Application.internetReachability != NetworkReachability.NotReachable);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ILocalUser localUser = new LocalUser();
		public static Dictionary<string, double> achievements = new Dictionary<string, double>();
		public static Dictionary<string, long> leaderboards = new Dictionary<string, long>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = progress;
			if (callback != null) callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!leaderboards.ContainsKey(board) || leaderboards[board] < score) leaderboards[board] = score;
			if (callback != null) callback(true);
		}

		public static void ShowAchievementsUI()
		{
			Console.WriteLine("Achievements:" + (achievements.Count == 0 ? " none" : ""));
			foreach (KeyValuePair<string, double> a in achievements) Console.WriteLine("  " + a.Key + " " + a.Value + "%");
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("Leaderboards:" + (leaderboards.Count == 0 ? " none" : ""));
			foreach (KeyValuePair<string, long> b in leaderboards) Console.WriteLine("  " + b.Key + " " + b.Value);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported = true;
		public static bool allowPrecache;
		static bool ready;

		public static void Initialize(string appId, bool testMode) { ready = true; }

		public static bool isReady(string zoneId = null) { return ready; }

		/// <summary>
		/// Each call prints a line and at once reports Finished, and the zone is not checked. The
		/// Unity Ads service shows a real ad and can also report Skipped or Failed.
		/// </summary>
		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Console.WriteLine("Ad shown" + (zoneId != null ? " (" + zoneId + ")" : ""));
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
