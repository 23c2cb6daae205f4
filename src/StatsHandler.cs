/*
 * Fills the stats popup from saved game data each time it opens. Levels are shown as a bar and
 * percentage out of 40 and vehicles out of 6, and lifetime totals appear as plain numbers.
 */
using UnityEngine;
using UnityEngine.UI;
public class StatsHandler : MonoBehaviour {
	public static StatsHandler mInstance;
	public GameObject mPStatsPopup;
	public Text GameProgressPercentText;
	public Text OwnedVehiclesPercentText;
	public Image GameprogressFill;
	public Image OwnedVehiclesFill;
	public Text OverallCoinsCollected;
	public Text OverallDiamondsCollected;
	public Text OverallSkullsCollected;
	public Text MissionAttempts;
	public Text MissionFinishes;
	public Text MissionFails;
	
	void Awake (){
		mInstance = this;
	}
	public void showPopup(){
		// Stats are recalculated before the popup scales up, so it never shows values from an
		// earlier opening.
		GameStatsCalculations();
		iTween.ScaleTo(mPStatsPopup.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1f,"islocal",true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine));
	}
	public void ClosePopup(){
		iTween.ScaleTo(mPStatsPopup.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0,"islocal",true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine));
	}
	void GameStatsCalculations(){
		int mUnlockedLevels = GameData.UnlockedLevels;
		// Example: 13 unlocked levels gives a fill of 0.325 and the text "32%", because the
		// percentage is floored.
		GameprogressFill.fillAmount = mUnlockedLevels / 40f;
		GameProgressPercentText.text = Mathf.Floor((mUnlockedLevels / 40f)*100f)+"%";
		
		int mUnlockedVehicles = GameData.UnlockedVehicles;
		// Likewise, 4 of 6 vehicles gives a fill of about 0.667 and the text "66%", not "67%".
		OwnedVehiclesFill.fillAmount = mUnlockedVehicles/6f;
		OwnedVehiclesPercentText.text = Mathf.Floor((mUnlockedVehicles/6f)*100f)+"%";

		OverallCoinsCollected.text = GameData.GetOverallCoins().ToString();
		OverallDiamondsCollected.text = GameData.GetOverallDiamonds().ToString();
		OverallSkullsCollected.text = GameData.GetOverallSkulls().ToString();
		MissionAttempts.text = GameData.GetMissionAttempts().ToString();
		MissionFinishes.text = GameData.GetMissionFinishes().ToString();
		MissionFails.text = GameData.GetMissionFails().ToString();
	}
}
