/*
 * Opens the pause panel and freezes time 0.2 s later; resuming cancels a pending freeze, restores
 * time and hides the panel.
 */
using UnityEngine;

public class PauseHandler : MonoBehaviour {
	public static PauseHandler mInstance;
	public GameObject mPausePopup;

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	public void showPopup() {
		iTween.ScaleTo (mPausePopup.gameObject, iTween.Hash ( "x", 1, "y", 1, "z", 1f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
		Invoke ("OnPause", 0.2f);
	}

	public void ClosePopup() {
		iTween.ScaleTo (mPausePopup.gameObject, iTween.Hash ( "x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
	}

	public void OnPause(){
		Time.timeScale = 0;
	}

	public void OnResume() {
		// Cancelling matters when resume comes within 0.2 s, because otherwise the queued pause
		// would freeze the game after the panel closes.
		CancelInvoke ("OnPause");
		Time.timeScale = 1;
		ClosePopup ();
	}
	#endregion
}
