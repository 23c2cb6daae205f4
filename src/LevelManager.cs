/*
 * Sets up a Game scene. Start counts and reports a mission attempt, shows the tutorial panel on
 * level 0, enables only the current level's stage and spawns the chosen vehicle at that level's
 * spawn point. The arrays are indexed by level or vehicle number, so each needs an entry for every
 * level or vehicle in use.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	#region Public Variables
	public GameObject[] mPlayers;
	public GameObject[] mStages;
	public GameObject[] mCheckpoints;
	public GameObject[] mInstantiatePositions;
	public int currentLevel;
	public GameObject mPlayer;
	public GameObject[] mTutorialInstructions;
	public static LevelManager Agent;
	public GameObject savemePopUpG;
	#endregion

	#region Internal Methods
	void Start () {
		// Agent is set in Start, not Awake, so other scripts can use it only after this Start has
		// run.
		Agent = this;
		GameData.SetMissionAttempts(GameData.GetMissionAttempts() + 1);
		GameServicesManager.mInstance.OnReportProgressToAchievements (GameServicesManager.mInstance.Leaderboard_MissionAttempts, GameData.GetMissionAttempts ());
		currentLevel = GameData.GetCurrentLevel ();
		if (currentLevel == 0) {
			// Picks the tutorial panel that matches the saved control mode, 0 to 2.
			mTutorialInstructions [GameData.GetControleMode()].SetActive (true);
		}
		SetStage ();
		SetPlayer ();
	}

	void SetStage() {
		for (int i = 0; i < mStages.Length; i++) {
			mStages [i].SetActive (false);
		}
		mStages[currentLevel].SetActive(true);
	}

	void SetPlayer() {
		int mSelectedPlayer = GameData.GetCurrentVehicle ();
		mPlayer = Instantiate (mPlayers [mSelectedPlayer], mInstantiatePositions[currentLevel].transform.position, Quaternion.identity);
		mPlayer.transform.rotation = mInstantiatePositions [currentLevel].transform.rotation;
		RCC_Camera.mInstance.SetPlayerCar (mPlayer);

	}

	public void RespawnVehicle(){
		CanControlVehicle (true);
		EnableParticles (false);
		// Moves the vehicle to the current level's checkpoint; the ClosePopup call below also
		// counts one more Save Me use.
		mPlayer.transform.position = mCheckpoints [GameData.GetCurrentLevel ()].transform.position;
		mPlayer.transform.rotation = mCheckpoints [GameData.GetCurrentLevel ()].transform.rotation;
		SaveMeHandler.mInstance.ClosePopup ();
	}

	public void CanControlVehicle(bool mStatus) {
		mPlayer.GetComponent<RCC_CarControllerV3> ().canControl = mStatus;
	}

	public void SkipTutorial(GameObject img) {
		img.SetActive (false);
	}

	public void EnableParticles(bool mStatus) {
		GameObject part = mPlayer.transform.Find ("_ParticleSystems").gameObject;
		part.SetActive (mStatus);
	}
	#endregion
}
