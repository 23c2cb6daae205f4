/*
 * A failed reward restores vehicle control only if SetBool(true) armed it, then disarms.
 */
using UnityEngine;

public class InGameRewards : MonoBehaviour {
	public bool isActive;

	public void SetBool(bool mValue) {
		isActive = mValue;
	}

	public void OnRewardFailed() {
		if (isActive) {
			LevelManager.Agent.CanControlVehicle (true);
			isActive = false;
		}
	}
}
