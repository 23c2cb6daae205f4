/*
 * Controls the in-game scene. It fills every coin and diamond label from GameData on start and on
 * request. It loads the Menu or Game scene asynchronously behind a loading image, and first sets
 * GameMenu.mSelectedMenuScene so the menu scene knows which popup to open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class GameManager : MonoBehaviour {

	#region Public Variables
	public static GameManager instance;
	public Text[] mDisplayCoins;
	public Text[] mDisplayDiamonds;
	public GameObject loadingImg;
	#endregion

	#region Private Variables
	private AsyncOperation asynAgent;
	#endregion

	#region Internal Methods
	public void Awake(){
		instance = this;
	}

	void Start () {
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

	public void OnShareonFacebook(){
		FacebookManager.mInstance.ShareLink ();
	}

	public void OnHomeScreen() {
		// Restores normal time in case the pause popup set timeScale to 0.
		Time.timeScale = 1;
		GameMenu.mSelectedMenuScene = "Menu";
		loadingImg.SetActive(true);
		StartCoroutine (LoadSceneAsync ("Menu"));
	}

	public void OnRetryLevel(){
		Time.timeScale = 1;
		loadingImg.SetActive(true);
		StartCoroutine (LoadSceneAsync ("Game"));
	}

	public void OnNextLevel() {
		// Returns to the Menu scene but asks it to open level selection instead of the main menu.
		GameMenu.mSelectedMenuScene = "LevelSelection";
		loadingImg.SetActive(true);
		StartCoroutine (LoadSceneAsync ("Menu"));
	}
	#endregion


	#region Private Methods
	private IEnumerator LoadSceneAsync(string mScene){
		AsyncOperation operation = SceneManager.LoadSceneAsync (mScene);
		while (!operation.isDone ) {
			yield return null;
		}
	}
	#endregion
}
