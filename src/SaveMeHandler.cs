/*
 * Runs the Save Me popup offered after a crash past the checkpoint. Each opening sets a diamond
 * price that rises with earlier uses. Paying that price or watching a reward video leads to a
 * respawn, and closing the popup counts a use. isActive blocks a second opening until 3 s after
 * the close.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveMeHandler : MonoBehaviour {

	#region Public Variables
	public static SaveMeHandler mInstance;
	public GameObject mSavemePopup;
	/// <summary>
	/// Raised by every ClosePopup; RespawnVehicle calls ClosePopup, so each respawn adds one.
	/// </summary>
	public int SaveMeTimes;
	public GameObject PrimaryButtonObj;
	public GameObject SecondaryButtonObj;
	public Text AdvancedSavemeDiamondsText;
	public bool isActive;
	#endregion

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	public void showPopup() {
		if (!isActive) {
			isActive = true;
			SetSaveMeDiamonds ();
			iTween.ScaleTo (mSavemePopup.gameObject, iTween.Hash ( "x", 1, "y", 1, "z", 1f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
		}
	}

	public void ClosePopup() {
		SaveMeTimes ++;
		iTween.ScaleTo (mSavemePopup.gameObject, iTween.Hash ( "x", 0, "y", 0, "z", 0f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
		Invoke ("AfterClose", 3.0f);
	}
	#endregion

	#region Private Methods
	private void AfterClose() {
		isActive = false;
	}
	private void SetSaveMeDiamonds()
	{
		// Price by uses so far is 2, 3, 5, 10, 15, 20, then 25 from the seventh offer on; only the
		// first offer shows the primary button.
		switch (SaveMeTimes) {
		case 0:
			PrimaryButtonObj.SetActive (true);
			SecondaryButtonObj.SetActive (false);
			AdvancedSavemeDiamondsText.text = 2.ToString ();
			break;
		case 1:
			PrimaryButtonObj.SetActive (false);
			SecondaryButtonObj.SetActive (true);
			AdvancedSavemeDiamondsText.text = 3.ToString ();
			break;
		case 2:
			PrimaryButtonObj.SetActive (false);
			SecondaryButtonObj.SetActive (true);
			AdvancedSavemeDiamondsText.text = 5.ToString ();
			break;
		case 3:
			PrimaryButtonObj.SetActive (false);
			SecondaryButtonObj.SetActive (true);
			AdvancedSavemeDiamondsText.text = 10.ToString ();
			break;
		case 4:
			PrimaryButtonObj.SetActive (false);
			SecondaryButtonObj.SetActive (true);
			AdvancedSavemeDiamondsText.text = 15.ToString ();
			break;
		case 5:
			PrimaryButtonObj.SetActive (false);
			SecondaryButtonObj.SetActive (true);
			AdvancedSavemeDiamondsText.text = 20.ToString ();
			break;
		default:
			PrimaryButtonObj.SetActive (false);
			SecondaryButtonObj.SetActive (true);
			AdvancedSavemeDiamondsText.text = 25.ToString ();
			break;
		}
	}

	public void OnSaveMe() {
		// Reads the price back from the label, so the label text must stay a plain integer; too
		// few diamonds leaves everything unchanged.
		int SpentDiamonds = int.Parse (AdvancedSavemeDiamondsText.text);
		if (GameData.GetTotalDiamonds () >= SpentDiamonds) {
			GameData.SetTotalDiamonds(GameData.GetTotalDiamonds() - SpentDiamonds);
			LevelManager.Agent.RespawnVehicle ();
		} else {
			
		}
	}

	public void WatchVideo() {
		UnityAdsManager.mInstance.WatchUnityRewardVideo_Respawn ();
	}
	#endregion
}
