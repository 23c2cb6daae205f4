/*
 * When a Player-tagged body hits this object, locks the vehicle, shows its particle effects, stops
 * the timer and later opens Save Me (checkpoint reached) or level failed.
 */
using UnityEngine;

public class CarCrash : MonoBehaviour {

	#region Internal Methods
	void OnCollisionEnter(Collision col){
		if (col.transform.tag == "Player") {
			LevelManager.Agent.EnableParticles (true);
			LevelManager.Agent.CanControlVehicle (false);
			if (PlayerCollisions.mInstance.mReachedCheckpoint) {
				// The IsInvoking checks stop repeated contacts from queuing a second popup.
				if (!SaveMeHandler.mInstance.isActive && !IsInvoking ("SetSavaMe")) {
					Invoke ("SetSavaMe", 2.0f);
				}
			} else if (!IsInvoking ("SetLevelFailed")) {
				Invoke ("SetLevelFailed", 3.0f);
			}
			GameProgress.Agent.isTimerON = false;
		}
	}

	void SetSavaMe() {
		SaveMeHandler.mInstance.showPopup ();
	}

	void SetLevelFailed() {
		LevelFailedHandler.mInstance.showPopup();
	}
	#endregion
}
