/*
 * Runs the first-launch splash. ShowPopup scales the panel in, shows the app version and starts a
 * coroutine that steps through the loading messages one per second. When the messages run out, it
 * hides the panel and opens the main menu through MenuHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CustomSplashScreenHandler : MonoBehaviour {

	#region Public Variables
	public static CustomSplashScreenHandler mInstance;
	public GameObject SpashScreenPopup;
	private string[] mInfoText = new string[] { 
		"Loading...",
		"Connecting to Game Services",
		"Preparing vehicles",
		"Building obstacles & reality-bended trail designs",
		"Loading game configuration",
		"Detecting network connection" 

	};
	public Text mInfo;
	private int currentIndex;
	public Text mVersion;
	#endregion

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	public void ShowPopup() {
		// A 0.01 s tween to scale 1 makes the panel appear almost at once, and scale 0 hides it.
		iTween.ScaleTo (SpashScreenPopup.gameObject, iTween.Hash ( "x", 1, "y", 1, "z", 1f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
		StartCoroutine (InfoSequence ());
		mVersion.text = "v " + Application.version;
	}

	private IEnumerator InfoSequence () {
		// Six messages at 1 s each give about six seconds before the menu opens.
		for (int i = 0; i < mInfoText.Length; i++) {
			currentIndex = i;
			mInfo.text = mInfoText [currentIndex];
			yield return new WaitForSeconds (1.0f);
		}
		EnableMainMenu ();
		yield break;
	}

	private void EnableMainMenu () {
		iTween.ScaleTo (SpashScreenPopup.gameObject, iTween.Hash ( "x", 0, "y", 0, "z", 0f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
		StopCoroutine (InfoSequence ());
		MenuHandler.mInstance.showPopup ();
	}
	#endregion
}
