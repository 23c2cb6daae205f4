/*
 * Shows and hides a reset confirmation panel; confirming wipes all saved preferences and reloads
 * the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameResetHandler : MonoBehaviour {

	#region Public Variables
	public static GameResetHandler mInstance;
	public GameObject GameResetPopup;
	#endregion

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	public void showPopup() {
		iTween.ScaleTo (GameResetPopup.gameObject, iTween.Hash ( "x", 1, "y", 1, "z", 1f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
	}

	public void ClosePopup() {
		iTween.ScaleTo (GameResetPopup.gameObject, iTween.Hash ( "x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
	}

	public void OnReset() {
		// Deletes every PlayerPrefs key, then reloads by build index so the scene is rebuilt after
		// the data is gone.
		PlayerPrefs.DeleteAll ();
		SceneManager.LoadScene ( SceneManager.GetActiveScene ().buildIndex);
		ClosePopup ();
	}
	#endregion
}
