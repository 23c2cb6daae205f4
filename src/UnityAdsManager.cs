using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Plays video ads; the rewarded one respawns the vehicle once it has been watched to the end.
/// </summary>
public class UnityAdsManager : MonoBehaviour {

	#region Public Variables
	public static UnityAdsManager mInstance;
	#endregion

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	public void ShowUnityAd() {
		Advertisement.Show ("video");
	}

	public void WatchUnityRewardVideo_Respawn() {
		Advertisement.Show ("rewardedVideo", new ShowOptions { resultCallback = OnRespawnVideoResult });
	}
	#endregion

	#region Private Methods
	private void OnRespawnVideoResult(ShowResult mResult) {
		if (mResult == ShowResult.Finished) {
			LevelManager.Agent.RespawnVehicle ();
		}
	}
	#endregion
}
