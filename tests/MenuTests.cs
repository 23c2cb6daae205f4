/*
 * Drives the main menu through Player.Run and checks the splash, the menu popups, the currency
 * labels, the purchase and link calls and saved settings. Each test starts from a fresh player,
 * with the splash scene selected and the network reachable, as set up by the Player constructor.
 * Some tests change saved values and call Host.Start again, to check what the menu reads when it
 * starts. Printed output returned by Run is used to check calls to outside services, such as the
 * store, ads, login and opened addresses.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Player {

	[Fact]
	public void FirstStartShowsTheSplashLinesASecondEachThenSlidesTheMenuIn () {
		Assert.True (Shown ("SpashScreenPopup"));
		Assert.Equal ("v 1.0", Label ("mVersion").text);
		// The first label is read before any wait, then one more each second, for six in all. Each
		// must differ from the others, and the first and last are fixed.
		var lines = new List<string> { Label ("mInfo").text };
		for (int i = 1; i < 6; i++) {
			Run ("wait 1");
			lines.Add (Label ("mInfo").text);
		}
		Assert.Equal ("Loading...", lines [0]);
		Assert.Equal ("Detecting network connection", lines [5]);
		Assert.Equal (6, lines.Distinct ().Count ());
		// The extra menu content waits off to the left at x -1024 and is slid to the origin once
		// the menu is shown.
		Assert.Equal (new Vector3 (-1024, 0, 0), Find ("mAdditionalContentObj").transform.localPosition);
		Run ("wait 2.5");
		Assert.False (Shown ("SpashScreenPopup"));
		Assert.True (Shown ("MenuPopup"));
		Assert.Equal (new Vector3 (), Find ("mAdditionalContentObj").transform.localPosition);
	}

	[Fact]
	public void LeaderboardsAndAchievementsButtonsShowWhatWasReported () {
		// Setting lock 1 gives two owned vehicles, so the progress leaderboard reads 2 and the
		// first vehicle achievement reads 100.
		GameData.SetPlayerLock (1);
		var shown = Run ("click MenuHandler.OnLeaderboardSelect", "click MenuHandler.OnAchievementSelect");
		Assert.Contains ("Leaderboards:\n  leaderboard_game_progress: 2", shown);
		Assert.Contains ("Achievements:\n  achievement_hands_dirty: 100", shown);
	}

	[Fact]
	public void CurrencyLabelsShowTheSavedTotalsAndFollowChanges () {
		PlayerPrefs.SetInt ("TotalCoins", 700);
		PlayerPrefs.SetInt ("TotalDiamonds", 9);
		// Host.Start runs again, so the labels read the totals saved just before it.
		Host.Start ();
		Assert.Equal ("700", Label ("mDisplayCoins0").text);
		Assert.Equal ("9", Label ("mDisplayDiamonds0").text);
		// Setting the total again, without a restart, must also change the label.
		GameData.SetTotalDiamonds (4);
		Assert.Equal ("4", Label ("mDisplayDiamonds0").text);
	}

	[Fact]
	public void FacebookLoginAndTheLinkButtonsOpenTheirAddresses () {
		// Each button's effect can only be seen in the printed output, so all four are run
		// together and then searched.
		var shown = Run ("click GameMenu.OnLoginwithFacebook", "click GameMenu.RateGame", "click GameMenu.MoreGames", "click OptionsHandler.OnPrivacyPolicy");
		Assert.Contains ("Facebook: logged in with public_profile, email", shown);
		Assert.Contains ("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.offroad.racing", shown);
		Assert.Contains ("Application.OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio", shown);
		Assert.Contains ("Application.OpenURL: http://www.studio.example/privacypolicy.html", shown);
	}

	[Fact]
	public void OptionsPanelOpensWithItsButtonsAndCloses () {
		Run ("click OptionsHandler.showPopup", "wait 1");
		Assert.True (Shown ("mOptionsPopup"));
		// While open, the credits button rests at the origin. On closing, the reset and credits
		// buttons move out to x 1024 and x -1024.
		Assert.Equal (new Vector3 (), Find ("mCreditsButton").transform.localPosition);
		Run ("click OptionsHandler.ClosePopup", "wait 1");
		Assert.False (Shown ("mOptionsPopup"));
		Assert.Equal (new Vector3 (1024, 0, 0), Find ("mResetButton").transform.localPosition);
		Assert.Equal (new Vector3 (-1024, 0, 0), Find ("mCreditsButton").transform.localPosition);
	}

	[Fact]
	public void StatisticsShowProgressOwnedVehiclesAndTheOverallCounters () {
		for (int i = 1; i < 10; i++) {
			// Levels 1 to 9 plus the first level make 10 of 40 unlocked, so the label reads 25%
			// and the bar is filled to 0.25.
			GameData.SetLevelLock (i);
		}
		// Vehicles 1 to 3 plus the first make 4 of 6 owned, which is 66.7%; the label reads 66%.
		for (int i = 1; i < 4; i++) {
			GameData.SetPlayerLock (i);
		}
		GameData.SetOverallCoins (12000);
		GameData.SetMissionFails (3);
		Run ("click StatsHandler.showPopup");
		Assert.True (Shown ("mPStatsPopup"));
		Assert.Equal ("25%", Label ("GameProgressPercentText").text);
		Assert.Equal (0.25f, Find ("GameprogressFill").GetComponent<Image> ().fillAmount);
		Assert.Equal ("66%", Label ("OwnedVehiclesPercentText").text);
		Assert.Equal ("12000", Label ("OverallCoinsCollected").text);
		Assert.Equal ("3", Label ("MissionFails").text);
		Assert.Equal ("0", Label ("MissionFinishes").text);
	}

	[Fact]
	public void MusicSliderSetsTheVolumeAndIconsAndIsRestoredAtTheNextStart () {
		// The slider value becomes the listener volume. At 0, both the music and the sound icons
		// switch to their off textures.
		Run ("slide 0");
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("MusicOffGUI", Find ("MusicIconObj").GetComponent<RawImage> ().texture.name);
		Assert.Equal ("SoundOffGUI", Find ("SoundIconObj").GetComponent<RawImage> ().texture.name);
		// A restart must bring the slider back to the saved volume of 0.
		Host.Start ();
		Assert.Equal (0, Find ("MusicSlider").GetComponent<Slider> ().value);
		// Any value above 0, such as 0.4, turns the music icon back on and saves that volume.
		Run ("slide 0.4");
		Assert.Equal (0.4f, AudioListener.volume);
		Assert.Equal ("MusicOnGUI", Find ("MusicIconObj").GetComponent<RawImage> ().texture.name);
		Assert.Equal (0.4f, GameData.GetMusicVolume ());
	}

	[Fact]
	public void ResetWipesProgressAndReloadsTheMenu () {
		GameData.SetTotalCoins (500);
		var menu = GameMenu.agent;
		Run ("click GameResetHandler.showPopup");
		Assert.True (Shown ("GameResetPopup"));
		Run ("click GameResetHandler.OnReset", "wait 0.1");
		// A reset reloads the menu, so a new GameMenu agent replaces the one kept from before, and
		// the coin label reads 0 again.
		Assert.NotSame (menu, GameMenu.agent);
		Assert.Equal ("0", Label ("mDisplayCoins0").text);
		Assert.False (Shown ("GameResetPopup"));
	}

	[Fact]
	public void LevelSelectionShowsLocksAndSkullsAndOpensVehicleSelection () {
		// Lock 1 unlocks the second level, so only the third of the three checked locks stays
		// shown. Two skulls on level 0 show the first two of its three skull icons.
		GameData.SetLevelLock (1);
		GameData.SetLevelSkulls (0, 2);
		Run ("click LevelSelectionHandler.showPopup");
		Assert.True (Shown ("LevelSelectionPopup"));
		Assert.False (Find ("mLevelLocks0").activeSelf);
		Assert.False (Find ("mLevelLocks1").activeSelf);
		Assert.True (Find ("mLevelLocks2").activeSelf);
		var skulls = Find ("mLevelSkulls0").transform;
		Assert.Equal (new[] { true, true, false }, Enumerable.Range (0, 3).Select (i => skulls.GetChild (i).gameObject.activeSelf));
		// Choosing a level saves it as the current level and moves on to vehicle selection.
		Run ("click LevelSelectionHandler.OnLevelSelect 1");
		Assert.Equal (1, GameData.GetCurrentLevel ());
		Assert.False (Shown ("LevelSelectionPopup"));
		Assert.True (Shown ("PlayerSelectionPopup"));
	}

	[Fact]
	public void AVehicleBoughtWithEnoughCoinsIsOwnedAndItsButtonReadsNext () {
		// Vehicle 2 costs 10000, so 12000 coins is enough to buy it.
		GameData.SetTotalCoins (12000);
		Run ("click LevelSelectionHandler.OnLevelSelect 0", "click PlayerSelectionHandler.InstantiateVehicle 2");
		// Selecting a vehicle highlights its button, shows its name and specification bars, and
		// spawns its model. The next button shows the price while the vehicle is not owned.
		Assert.Equal ("mHighlightButtonTexture", Find ("mSelectVehicleButtons2").GetComponent<RawImage> ().texture.name);
		Assert.Equal ("mNormalButonTexture", Find ("mSelectVehicleButtons0").GetComponent<RawImage> ().texture.name);
		Assert.True (Find ("mVehicleNames2").activeSelf);
		Assert.Equal (0.5f, Find ("mVehicleSpecificationValues0").GetComponent<Image> ().fillAmount);
		Assert.Equal (0.87f, Find ("mVehicleSpecificationValues3").GetComponent<Image> ().fillAmount);
		Assert.True (Find ("mVehicles2(Clone)").activeInHierarchy);
		Assert.Equal ("10000", Label ("mNextText").text);
		// Buying takes the 10000 off, leaving 2000, and saves the vehicle as owned, so the button
		// then reads Next.
		Run ("click PlayerSelectionHandler.OnNext");
		Assert.Equal ("2000", Label ("mDisplayCoins0").text);
		Assert.Equal (1, GameData.GetPlayerLock (2));
		Assert.Equal ("Next", Label ("mNextText").text);
	}

	[Fact]
	public void TooFewCoinsAskTheStoreWhichDeclinesAndNothingUnlocks () {
		// Vehicle 1 costs 5000, more than this fresh player has, so OnNext goes to the store for
		// unlock_all_vehicles instead. The store declines, and only the first vehicle stays owned.
		var shown = Run ("click LevelSelectionHandler.OnLevelSelect 0", "click PlayerSelectionHandler.InstantiateVehicle 1", "click PlayerSelectionHandler.OnNext");
		Assert.Contains ("Purchase of unlock_all_vehicles failed: PaymentDeclined", shown);
		Assert.Equal (1, GameData.UnlockedVehicles);
		Assert.Equal ("5000", Label ("mNextText").text);
	}

	[Fact]
	public void AStorePurchaseThatPaysUnlocksAllSixVehicles () {
		// Makes the store's purchase succeed. The finally block turns this off again even if Run
		// throws, so later tests still see a declined payment.
		UnityPurchasing.TestPays (true);
		try {
			Run ("click LevelSelectionHandler.OnLevelSelect 0", "click PlayerSelectionHandler.InstantiateVehicle 5", "click PlayerSelectionHandler.OnNext");
		} finally {
			UnityPurchasing.TestPays (false);
		}
		Assert.All (Enumerable.Range (0, 6), i => Assert.Equal (1, GameData.GetPlayerLock (i)));
		Assert.Equal ("Next", Label ("mNextText").text);
	}

	[Fact]
	public void AnOwnedVehicleShowsAVideoAndLoadsTheLevel () {
		// Lock 3 makes vehicle 3 owned, so OnNext shows a video, loads level 4 and has the camera
		// follow the spawned copy of that vehicle.
		GameData.SetPlayerLock (3);
		var shown = Run ("click LevelSelectionHandler.OnLevelSelect 4", "click PlayerSelectionHandler.InstantiateVehicle 3", "click PlayerSelectionHandler.OnNext", "wait 0.1");
		Assert.Contains ("Advertisement: video video shown", shown);
		Assert.Contains ("RCC_Camera: following mPlayers3(Clone)", shown);
		Assert.Equal (4, LevelManager.Agent.currentLevel);
	}

	[Fact]
	public void ShopPopupOpensAndCloses () {
		Run ("click ShopHandler.showPopup");
		Assert.True (Shown ("ShopPopup"));
		Run ("click ShopHandler.ClosePopup");
		Assert.False (Shown ("ShopPopup"));
	}

	[Fact]
	public void RatePromptShowsAtStartWhenTheCounterIsThreeUnlessTurnedOff () {
		// A rate counter of 3 shows the prompt at start and resets the counter to 0.
		GameData.SetRateTime (3);
		Host.Start ();
		Assert.True (Shown ("mRatePopup"));
		Assert.Equal (0, GameData.GetRateTime ());
		GameData.SetRateTime (3);
		// Saving ShowRate as "No" keeps the prompt hidden even when the counter is 3.
		PlayerPrefs.SetString ("ShowRate", "No");
		Host.Start ();
		Assert.False (Shown ("mRatePopup"));
	}

	[Fact]
	public void OfflineShowsTheNoInternetPopupAndRetryReloads () {
		// The retry check reads the current network state each time, so the popup shows while
		// offline and hides after the network is back.
		Run ("network off", "click InternetConnectionHandler.RetryInternetConnection", "wait 0.1");
		Assert.True (Shown ("noInterNetPopUp"));
		Run ("network on", "click InternetConnectionHandler.RetryInternetConnection", "wait 0.1");
		Assert.False (Shown ("noInterNetPopUp"));
	}

	[Fact]
	public void MenuButtonHighlightMovesToThePressedButton () {
		// The first button starts out highlighted. Pressing button 2 moves the flare to it and
		// sets its text to the highlight color, and button 0 goes back to the normal color.
		var buttons = Find ("MenuButtonsHandler").GetComponent<MenuButtonsHandler> ();
		Assert.True (Find ("FlareObj0").activeSelf);
		Run ("click MenuButtonsHandler.HighlightButton 2");
		Assert.False (Find ("FlareObj0").activeSelf);
		Assert.True (Find ("FlareObj2").activeSelf);
		Assert.Equal (buttons.mHighlightColor, Label ("mButtonText2").color);
		Assert.Equal (buttons.mNormalColor, Label ("mButtonText0").color);
	}

	[Fact]
	public void TheRKeyWipesProgress () {
		GameData.SetTotalCoins (300);
		// Pressing R prints a notice and wipes saved values, so the 300 coins read back as 0.
		Assert.Contains ("Prefs Cleared", Run ("key R"));
		Assert.Equal (0, GameData.GetTotalCoins ());
	}
}
