/*
 * Shows the level-failed popup once per scene. It plays an interstitial ad and a sound, counts the
 * failure and locks the vehicle. It prints the elapsed time as mm:ss, and half a second later
 * slides the buttons and panels into place.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailedHandler : MonoBehaviour {

	#region Public Variables
	public static LevelFailedHandler mInstance;
	public GameObject mLevelFailedPopup;
	public Text mTimer;
	public GameObject mRetryObj;
	public GameObject mNextObj;
	public GameObject mEarnedCoinsObj;
	public GameObject mEarnedDiamondsObj;
	#endregion

	#region Private Variables
	/// <summary>
	/// Private and not cleared in this class, so repeated crash callbacks open the popup only once.
	/// </summary>
	private bool isActive;
	#endregion

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	public void showPopup() {
		if (!isActive) {
			isActive = true;
			AdmobManager.mInstance.ShowInterstitial ();
			this.gameObject.GetComponent<AudioSource> ().Play ();
			GameData.SetMissionFails( GameData.GetMissionFails() + 1);
			LevelManager.Agent.CanControlVehicle (false);
			// Uses the same mm:ss formatting as the in-game timer, so 65 s shows 01:05.
			mTimer.text = string.Format("{0:00}:{1:00}",Mathf.Floor(GameProgress.Agent.mCurrentTimer / 60), Mathf.Floor(GameProgress.Agent.mCurrentTimer % 60));
			iTween.ScaleTo (mLevelFailedPopup.gameObject, iTween.Hash ( "x", 1, "y", 1, "z", 1f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
			Invoke ("TweenAnimation", 0.5f);
		}
	}

	public void ClosePopup() {
		iTween.ScaleTo (mLevelFailedPopup.gameObject, iTween.Hash ( "x", 0, "y", 0, "z", 0f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
	}
	#endregion

	#region Animation Methods
	public void TweenAnimation() {
		// Retry and coins move at once, while next and diamonds wait 0.6 s; each takes 0.2 s to
		// reach local position zero.
		iTween.MoveTo (mRetryObj.gameObject, iTween.Hash ("position", new Vector3(0,0,0), "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo (mNextObj.gameObject, iTween.Hash ("position", new Vector3(0,0,0), "islocal", true, "delay", 0.6f, "easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo (mEarnedCoinsObj.gameObject, iTween.Hash ("position", new Vector3(0,0,0), "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo (mEarnedDiamondsObj.gameObject, iTween.Hash ("position", new Vector3(0,0,0), "islocal", true, "delay", 0.6f, "easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
	}
	#endregion
}
