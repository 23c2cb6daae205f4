/*
 * Checks that raising the saved level and vehicle locks counts up what is unlocked and reports
 * achievements and game-progress scores into the Social dictionaries. Each test inherits Player,
 * whose constructor wipes saved values and empties those dictionaries, so every count starts from
 * the first level and first vehicle owned.
 */
using UnityEngine;
using Xunit;

public class GameDataTests : Player {
	[Fact]
	public void UnlockedLevelsReportProgressAndTheirAchievementsAtFiveTenTwentyAndForty () {
		var services = GameServicesManager.mInstance;
		// Maps a count of unlocked levels to the achievement it should report and the
		// game-progress score it should post; for example, 10 unlocked levels means HarshDriver
		// and a score of 25.
		var thresholds = new Dictionary<int, (string, int)> { [5] = (services.Achievement_LearnersPermit, 12), [10] = (services.Achievement_HarshDriver, 25), [20] = (services.Achievement_HillDashDevotee, 50), [40] = (services.Achievement_HillDashPRO, 100) };
		var reported = new List<string> ();
		for (int unlocked = 2; unlocked <= 40; unlocked++) {
			GameData.SetLevelLock (unlocked - 1);
			Assert.Equal (unlocked, GameData.UnlockedLevels);
			if (thresholds.TryGetValue (unlocked, out var reached)) {
				reported.Add (reached.Item1);
				Assert.Equal (reached.Item2, Social.mScores [services.Leaderboard_GameProgress]);
			}
			// Compared as a sequence, so achievements must arrive in threshold order and nothing
			// else may be reported.
			Assert.Equal (reported, Social.mProgress.Keys);
		}
		Assert.All (Social.mProgress.Values, progress => Assert.Equal (100, progress));
	}

	[Fact]
	public void OwnedVehiclesReportAnAchievementForEachCountFromTwoToSix () {
		var services = GameServicesManager.mInstance;
		var achievements = new[] { services.Achievement_HandsDirty, services.Achievement_Enthusiast, services.Achievement_WallBreaker, services.Achievement_TheMonster, services.Achievement_TheCollector };
		for (int owned = 2; owned <= 6; owned++) {
			GameData.SetPlayerLock (owned - 1);
			Assert.Equal (owned, GameData.UnlockedVehicles);
			// For example, four owned vehicles should have reported only HandsDirty, Enthusiast
			// and WallBreaker, in that order.
			Assert.Equal (achievements.Take (owned - 1), Social.mProgress.Keys);
		}
	}
}
