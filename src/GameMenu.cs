/*
 * Controls the menu scene. On start it opens the popup named by the static mSelectedMenuScene,
 * then fills the currency labels. Its buttons start Facebook login, open store pages and load the
 * Game scene asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class GameMenu : MonoBehaviour {

	#region Public Variables
	public static GameMenu agent;
	public Text[] mDisplayCoins;
	public Text[] mDisplayDiamonds;
	public GameObject loadingImg;
	/// <summary>
	/// Static, so a value set in the Game scene is still there after the Menu scene loads; it
	/// starts as Splash, and an unknown value opens no popup.
	/// </summary>
	public static string mSelectedMenuScene = "Splash";
	#endregion

	#region Private Variables
	private AsyncOperation asynAgent;
	#endregion

	#region Internal Methods
	void Awake(){
		// Narrower screens such as 4:3 (aspect 1.33) get a wider 75 degree field of view.
		if (Camera.main.aspect < 1.4f) {
			Camera.main.fieldOfView = 75;
		}
		agent = this;
	}

	void Start(){
		switch (mSelectedMenuScene) {
		case "Menu":
			MenuHandler.mInstance.showPopup ();
			break;
		case "LevelSelection":
			LevelSelectionHandler.mInstance.showPopup ();
			break;
		case "Splash":
			CustomSplashScreenHandler.mInstance.ShowPopup ();
			break;
		default:
			break;
		}
		UpdateCurrency ();
	}

	public void UpdateCurrency() {
		for (int i = 0; i < mDisplayCoins.Length; i++) {
			mDisplayCoins[i].text = string.Empty + GameData.GetTotalCoins();
		}
		for (int i = 0; i < mDisplayDiamonds.Length; i++) {
			mDisplayDiamonds [i].text = string.Empty + GameData.GetTotalDiamonds ();
		}
	}

	public void OnLoginwithFacebook() {
		FacebookManager.mInstance.Login ();
	}

	public void RateGame() {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.offroad.racing");
	}

	public void MoreGames() {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void OnLoadLevel(){
		loadingImg.SetActive(true);
		StartCoroutine (LoadSceneAsync ("Game"));
	}
	#endregion

	#region Private Methods
	IEnumerator LoadSceneAsync(string mScene) {
		AsyncOperation operation = SceneManager.LoadSceneAsync (mScene);
		// Polls once per frame until the new scene has finished loading.
		while (!operation.isDone) {
			yield return null;
		}
	}
	#endregion
}
