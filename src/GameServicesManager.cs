/*
 * Forwards scores and achievement progress to Unity's Social API and opens its leaderboard and
 * achievement screens. Awake stores the instance in mInstance, so other scripts reach the last one
 * woken and pass one of its ID strings to the methods.
 */
using UnityEngine;

/// <summary>
/// Reports leaderboard scores and achievement progress to the game services and opens their screens.
/// </summary>
public class GameServicesManager : MonoBehaviour {

	#region Public Variables
	public static GameServicesManager mInstance;
	public string Leaderboard_GameProgress = "leaderboard_game_progress";
	public string Leaderboard_MissionAttempts = "leaderboard_mission_attempts";
	public string Achievement_LearnersPermit = "achievement_learners_permit";
	public string Achievement_HarshDriver = "achievement_harsh_driver";
	public string Achievement_HillDashDevotee = "achievement_devotee";
	public string Achievement_HillDashPRO = "achievement_pro";
	public string Achievement_HandsDirty = "achievement_hands_dirty";
	public string Achievement_Enthusiast = "achievement_enthusiast";
	public string Achievement_WallBreaker = "achievement_wall_breaker";
	public string Achievement_TheMonster = "achievement_the_monster";
	public string Achievement_TheCollector = "achievement_the_collector";
	#endregion

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	public void OnAddScoreToLeaderBorad(string mLeaderboard, int mScore) {
		// No callback is passed, so whether the report succeeded is not seen here.
		Social.ReportScore (mScore, mLeaderboard, null);
	}

	/// <summary>
	/// The int progress is widened to the double that Social.ReportProgress takes.
	/// </summary>
	public void OnReportProgressToAchievements(string mAchievement, int mProgress) {
		Social.ReportProgress (mAchievement, mProgress, null);
	}

	public void OnShowLeaderBoardsUI() {
		Social.ShowLeaderboardUI ();
	}

	public void OnShowAchievementsUI() {
		Social.ShowAchievementsUI ();
	}
	#endregion
}
