/*
 * Drives whole levels through Player.Run commands (clicks, touches, keys and waits) and checks the
 * spawn, tutorial, timer and stars, and each way a level can end. The checks cover failing, being
 * saved after a crash, finishing, pausing, retrying and leaving a level. Each test starts from a
 * fresh player and reaches the level through Play, which goes through the menu's level and vehicle
 * selection. Popups count as shown only when their scale is exactly one, so waits after a click
 * leave time for them to finish opening.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Player {
	/// <summary>
	/// Both read the spawned vehicle live from LevelManager.Agent, so they follow a vehicle
	/// replaced by a retry.
	/// </summary>
	static GameObject Vehicle => LevelManager.Agent.mPlayer;
	static bool CanControl => Vehicle.GetComponent<RCC_CarControllerV3> ().canControl;

	/// <summary>
	/// Chooses the level and an owned vehicle in the Menu and plays until the level has started.
	/// </summary>
	static void Play (int level, int vehicle = 0) {
		// Marks the vehicle as owned first, so that OnNext loads the level instead of trying to
		// buy the vehicle.
		GameData.SetPlayerLock (vehicle);
		Run ("click LevelSelectionHandler.OnLevelSelect " + level, "click PlayerSelectionHandler.InstantiateVehicle " + vehicle, "click PlayerSelectionHandler.OnNext", "wait 0.1");
	}

	/// <summary>
	/// For example, Active("mStars", 3) reads mStars0 to mStars2.
	/// </summary>
	static bool[] Active (string name, int count) => Enumerable.Range (0, count).Select (i => Find (name + i).activeSelf).ToArray ();

	[Fact]
	public void TheLevelStartsWithOnlyItsStageAndTheVehicleAtItsSpawnPoint () {
		Play (3, 2);
		// Only stage 3 out of the 40 stage objects should be active.
		Assert.Equal (new[] { 3 }, Enumerable.Range (0, 40).Where (i => Find ("mStages" + i).activeSelf));
		Assert.Equal ("mPlayers2(Clone)", Vehicle.name);
		// Level 3 spawns at x 3000; the checkpoint of level 2 is checked further down at (2000, 0,
		// 500).
		Assert.Equal (new Vector3 (3000, 0, 0), Vehicle.transform.position);
		Assert.Same (Vehicle, RCC_Camera.mInstance.playerCar);
		// Starting a level counts one attempt, which is saved locally and also reported under the
		// mission-attempts entry.
		Assert.Equal (1, GameData.GetMissionAttempts ());
		Assert.Equal (1, Social.mProgress [GameServicesManager.mInstance.Leaderboard_MissionAttempts]);
		Assert.Equal (new[] { false, false, false }, Active ("mTutorialInstructions", 3));
	}

	[Fact]
	public void LevelZeroShowsTheTutorialOfTheSavedControlModeUntilSkipped () {
		// Mode 2 is saved before the level starts, so the third tutorial panel is the one
		// expected.
		GameData.SetControleMode (2);
		Play (0);
		Assert.Equal (new[] { false, false, true }, Active ("mTutorialInstructions", 3));
		Run ("click LevelManager.SkipTutorial mTutorialInstructions2");
		Assert.False (Find ("mTutorialInstructions2").activeSelf);
	}

	[Fact]
	public void TheTimerStartsWithTheUpArrowAndStarsDropAsTheBudgetRuns () {
		Play (0);
		Run ("wait 1");
		// Without any input the timer label stays empty, even after a second.
		Assert.Equal ("", Label ("mTimerText").text);
		// Pressing up starts the count, so the timer shows whole seconds elapsed: 59.5 s reads
		// 00:59, after two more seconds 01:01, and 30 more after that 01:31. The stars drop from
		// three to two, then to one, somewhere within these spans.
		Run ("key UpArrow", "wait 59.5");
		Assert.Equal ("00:59", Label ("mTimerText").text);
		Assert.Equal (new[] { true, true, true }, Active ("mStars", 3));
		Run ("wait 2");
		Assert.Equal ("01:01", Label ("mTimerText").text);
		Assert.Equal (new[] { true, true, false }, Active ("mStars", 3));
		Run ("wait 30");
		Assert.Equal ("01:31", Label ("mTimerText").text);
		Assert.Equal (new[] { true, false, false }, Active ("mStars", 3));
	}

	[Fact]
	public void AnObstacleBeforeTheCheckpointFailsTheLevelAfterThreeSeconds () {
		Play (0);
		// The vehicle is not touched at the checkpoint, so this crash counts as a failure.
		Run ("click GameProgress.SetTimerON", "wait 5", "touch Obstacle");
		Assert.True (Vehicle.transform.Find ("_ParticleSystems").gameObject.activeSelf);
		Assert.False (CanControl);
		Assert.False (GameProgress.Agent.isTimerON);
		// The failed popup must still be hidden at 2.8 s and open by 3.1 s, which pins its delay
		// at close to three seconds.
		Run ("wait 2.8");
		Assert.False (Shown ("mLevelFailedPopup"));
		var shown = Run ("wait 0.3");
		Assert.True (Shown ("mLevelFailedPopup"));
		// The popup shows the time stopped at the crash, five seconds after the timer started.
		Assert.Equal ("00:05", LevelFailedHandler.mInstance.mTimer.text);
		Assert.Equal (1, GameData.GetMissionFails ());
		Assert.Contains ("AdMob: interstitial", shown);
	}

	[Fact]
	public void ACrashAfterTheCheckpointOffersSaveMeAtARisingPrice () {
		Play (2);
		GameData.SetTotalDiamonds (2);
		// Crossing the checkpoint first makes the crash offer a save. The first save costs 2
		// diamonds, which is exactly the balance, so the primary button is shown and paying leaves
		// 0.
		Run ("touch Checkpoint", "touch Rock", "wait 2");
		Assert.True (Shown ("mSavemePopup"));
		Assert.Equal ("2", Label ("AdvancedSavemeDiamondsText").text);
		Assert.True (Find ("PrimaryButtonObj").activeSelf);
		Run ("click SaveMeHandler.OnSaveMe");
		Assert.Equal (0, GameData.GetTotalDiamonds ());
		// The vehicle is put back at the checkpoint it crossed and given control again.
		Assert.Equal (new Vector3 (2000, 0, 500), Vehicle.transform.position);
		Assert.True (CanControl);
		Assert.False (Shown ("mSavemePopup"));
		Run ("wait 3", "touch Rock", "wait 2");
		// The second save costs 3 diamonds. With 0 left, the secondary button is shown, OnSaveMe
		// keeps the popup open, and only the rewarded video gives control back.
		Assert.Equal ("3", Label ("AdvancedSavemeDiamondsText").text);
		Assert.True (Find ("SecondaryButtonObj").activeSelf);
		Run ("click SaveMeHandler.OnSaveMe");
		Assert.True (Shown ("mSavemePopup"));
		Assert.False (CanControl);
		Assert.Contains ("Advertisement: rewardedVideo video shown", Run ("click SaveMeHandler.WatchVideo"));
		Assert.True (CanControl);
		Assert.False (Shown ("mSavemePopup"));
		// With UnlimitedRespawn saved as "true", two further crashes are checked, and the save
		// counter ends at 3.
		PlayerPrefs.SetString ("UnlimitedRespawn", "true");
		Run ("wait 3", "touch Obstacle", "wait 1", "touch Obstacle", "wait 3");
		Assert.Equal (3, SaveMeHandler.mInstance.SaveMeTimes);
	}

	[Fact]
	public void TheDestinationCompletesTheLevelWithRewardsByStarsAndTier () {
		Play (15);
		// Level 15 has a time budget of 240 seconds.
		Assert.Equal (240, GameProgress.Agent.mMaxTimer);
		// Reaching the destination at once finishes well inside the budget. The reward is 6000
		// coins and 6 diamonds, level 16 is unlocked, and the stars appear one by one until all
		// three are shown after a second.
		var shown = Run ("touch Destination", "wait 0.5");
		Assert.True (Shown ("mLevelFinishedPopup"));
		Assert.Contains ("AdMob: interstitial", shown);
		Assert.Equal ("6000", Label ("CoinsEarned").text);
		Assert.Equal (6, GameData.GetTotalDiamonds ());
		Assert.Equal (1, GameData.GetLevelLock (16));
		Assert.Equal (new[] { true, false, false }, Active ("mStarObj", 3));
		Run ("wait 1");
		Assert.Equal (new[] { true, true, true }, Active ("mStarObj", 3));
		Assert.Equal (1, GameData.GetMissionFinishes ());
		Assert.Equal (1, GameData.GetRateTime ());
		// A finish also counts a mission finish, adds one to the rate-prompt counter and adds the
		// three earned skulls.
		Assert.Equal (3, GameData.GetOverallSkulls ());
	}

	[Fact]
	public void PauseStopsTimeAndTheTimerUntilResumed () {
		Play (0);
		Run ("click GameProgress.SetTimerON", "click PauseHandler.showPopup", "wait 0.5");
		Assert.True (Shown ("mPausePopup"));
		// Pausing sets the time scale to 0, so the timer must not move during the next two
		// seconds.
		Assert.Equal (0, Time.timeScale);
		float stopped = GameProgress.Agent.mCurrentTimer;
		Run ("wait 2");
		Assert.Equal (stopped, GameProgress.Agent.mCurrentTimer);
		Run ("click PauseHandler.OnResume", "wait 1");
		Assert.False (Shown ("mPausePopup"));
		// After resuming, about one second of play must be added again.
		Assert.True (GameProgress.Agent.mCurrentTimer > stopped + 0.9f);
		// Pausing and resuming at once must still bring the time scale back to 1.
		Run ("click PauseHandler.showPopup", "click PauseHandler.OnResume", "wait 0.5");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RetryPlaysTheLevelAgainAndShareSharesTheStoreLink () {
		Play (1);
		Assert.Contains ("Facebook: shared https://play.google.com/store/apps/details?id=com.example.offroad.racing", Run ("click GameManager.OnShareonFacebook"));
		// A retry reloads the same level and counts a second attempt.
		Run ("click GameManager.OnRetryLevel", "wait 0.1");
		Assert.Equal (2, GameData.GetMissionAttempts ());
		Assert.Equal (1, LevelManager.Agent.currentLevel);
	}

	[Fact]
	public void HomeOpensTheMainMenuAndNextTheLevelSelection () {
		Play (1);
		// Home must open the main menu directly and not the splash screen.
		Run ("click GameManager.OnHomeScreen", "wait 0.1");
		Assert.True (Shown ("MenuPopup"));
		Assert.False (Shown ("SpashScreenPopup"));
		Play (1);
		Run ("click GameManager.OnNextLevel", "wait 0.1");
		Assert.True (Shown ("LevelSelectionPopup"));
		Assert.False (Shown ("MenuPopup"));
	}

	[Fact]
	public void ControlModesWrapOverThreeAndTheChoiceIsSaved () {
		Play (1);
		Assert.Equal (new[] { true, false, false }, Active ("controlModeObj", 3));
		// From mode 0, NextControlMode goes to mode 2, and PreviousControlMode goes back from 2 to
		// 0. The mobile buttons' controller type follows each change.
		Run ("click VehicleControls.NextControlMode");
		Assert.Equal (new[] { false, false, true }, Active ("controlModeObj", 3));
		Assert.Equal (2, RCC_MobileButtons.agent.controllerType);
		Run ("click VehicleControls.PreviousControlMode");
		Assert.Equal (0, RCC_MobileButtons.agent.controllerType);
		// Going back from 0 to mode 1 is saved, so the retried level starts in mode 1.
		Run ("click VehicleControls.PreviousControlMode", "click GameManager.OnRetryLevel", "wait 0.1");
		Assert.Equal (new[] { false, true, false }, Active ("controlModeObj", 3));
		Assert.Equal (1, RCC_MobileButtons.agent.controllerType);
	}

	[Fact]
	public void TheFirstTipShowsAtTheStart () {
		Play (1);
		Assert.Equal ("Unlock highest rank vehicles for better handling", Label ("TipText").text);
	}

	[Fact]
	public void AFailedRewardGivesControlBackOnceAfterSetBool () {
		Play (1);
		// After a crash, a failed reward keeps the vehicle stopped until SetBool true is clicked.
		// After that, only the next failed reward gives control back.
		Run ("touch Obstacle", "click InGameRewards.OnRewardFailed");
		Assert.False (CanControl);
		Run ("click InGameRewards.SetBool true", "click InGameRewards.OnRewardFailed");
		Assert.True (CanControl);
		LevelManager.Agent.CanControlVehicle (false);
		Run ("click InGameRewards.OnRewardFailed");
		Assert.False (CanControl);
	}
}
