using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Signs in to the games service at start and hands the result to OnConnect on this object;
/// achievements, the high score and the service's screens go through Social.
/// </summary>
public class GoogleServicesManager : MonoBehaviour {

	public const string LEADERBOARD_ID = "LEADERBOARD_ID_HIGHSCORE";

	public void Start () {
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(success => SendMessage("OnConnect", success, SendMessageOptions.DontRequireReceiver));
	}

	public void UnlockAchievement(string id, float progress)
	{
		Social.ReportProgress(id, progress, success => Debug.Log("achievement " + id + " reported: " + success));
	}

	public static void UpdateHighScore(int score)
	{
		Social.ReportScore(score, LEADERBOARD_ID, success => Debug.Log("score reported: " + success));
	}

	public static void ShowAchieves()
	{
		Social.ShowAchievementsUI();
	}

	public static void ShowScores()
	{
		Social.ShowLeaderboardUI();
	}
}
