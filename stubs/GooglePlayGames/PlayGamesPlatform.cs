// Plain stand-in for the Google Play Games sign-in service (GooglePlayGames and
// GooglePlayGames.BasicApi): Activate makes it the Social platform; sign-in answers success,
// reported progress and scores are kept in memory and logged, the screens log that they open.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; private set; }
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		/// <summary>
		/// The configuration argument is ignored in this stub.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration);
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get; private set; }
		/// <summary>
		/// Sign-in here always succeeds at once, with no account or network, and sets
		/// authenticated; the real platform can answer false.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("[sign-in] signed in");
			callback(true);
		}

		public void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			if (achievementID == null) { Debug.Log("[sign-in] no such achievement"); callback(false); return; }
			progress[achievementID] = value;
			Debug.Log("[sign-in] achievement " + achievementID + " at " + value);
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			Debug.Log("[sign-in] score " + score + " on " + board);
			callback(authenticated);
		}

		public void ShowAchievementsUI() { Debug.Log("[sign-in] achievements screen opens"); }
		public void ShowLeaderboardUI() { Debug.Log("[sign-in] leaderboard screen opens"); }
	}
}
