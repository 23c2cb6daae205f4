/*
 * Handles the player vehicle's contacts. A checkpoint trigger sets mReachedCheckpoint, and the
 * destination locks control and opens the level-complete popup. Hitting an obstacle, by trigger or
 * by collision with an obstacle-tagged root, crashes the vehicle and queues either Save Me or
 * level failed.
 */
using UnityEngine;

public class PlayerCollisions : MonoBehaviour {

	public bool mReachedCheckpoint;
	public static PlayerCollisions mInstance;

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	void OnTriggerEnter(Collider mCol) {
		switch (mCol.tag) {
		case "Obstacle":
			LevelManager.Agent.EnableParticles (true);
			LevelManager.Agent.CanControlVehicle (false);
			if (mReachedCheckpoint) {
				if (!SaveMeHandler.mInstance.isActive && !IsInvoking ("SetSavaMe")) {
					Invoke ("SetSavaMe", 2.0f);
				}
			} else if (!IsInvoking ("SetLevelFailed")) {
				Invoke ("SetLevelFailed", 3.0f);
			}
			GameProgress.Agent.isTimerON = false;
			break;
		case "Checkpoint":
			mReachedCheckpoint = true;
			break;
		case "Destination":
			LevelManager.Agent.CanControlVehicle (false);
			LevelCompletedHandler.mInstance.showPopup ();
			break;
		default:
			break;
		}

	}


	void OnCollisionEnter(Collision mCol){
		// Uses the root's tag, so any child of an obstacle object counts.
		switch (mCol.transform.root.tag) {
		case "Obstacle":
			LevelManager.Agent.EnableParticles (true);
			LevelManager.Agent.CanControlVehicle (false);
			if (mReachedCheckpoint) {
				if (!SaveMeHandler.mInstance.isActive && !IsInvoking ("SetSavaMe")) {
					Invoke ("SetSavaMe", 2.0f);
				}
			} else if (!IsInvoking ("SetLevelFailed")) {
				Invoke ("SetLevelFailed", 3.0f);
			}
			GameProgress.Agent.isTimerON = false;
			break;
		default:
			break;
		}
	}

	void SetSavaMe() {
		// When UnlimitedRespawn is stored as "true", the vehicle respawns at once and no popup is
		// shown.
		if (PlayerPrefs.GetString ("UnlimitedRespawn", "false") == "true") {
			LevelManager.Agent.RespawnVehicle ();
		} else {
			SaveMeHandler.mInstance.showPopup ();
		}
	}

	void SetLevelFailed() {
		LevelFailedHandler.mInstance.showPopup();
	}
	#endregion
}
