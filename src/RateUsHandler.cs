/*
 * When the scene starts, shows the rate popup and resets the counter to 0 only if the stored rate
 * counter is exactly 3 and the ShowRate pref is not "No"; a missing pref counts as "Yes".
 */
using UnityEngine;

public class RateUsHandler : MonoBehaviour {
	public GameObject mRatePopup;
	
	void Start () {
		if(PlayerPrefs.GetString("ShowRate" ,   "Yes") == "No"){
			return;
		}
		if(GameData.GetRateTime() == 3){
			GameData.SetRateTime(0);
			iTween.ScaleTo(mRatePopup.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1f,"islocal",true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine));
		}
	}
	public void CloseRateUsPopUp(){
			iTween.ScaleTo(mRatePopup.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0f,"islocal",true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine));
	}
}
