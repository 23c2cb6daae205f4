/*
 * Opens and closes the level picker, reveals unlocked levels and their earned skulls from saved
 * game data, and passes the chosen level on to vehicle selection.
 */
using UnityEngine;

public class LevelSelectionHandler : MonoBehaviour {

	public static LevelSelectionHandler mInstance;
	public GameObject LevelSelectionPopup;
	public GameObject [] mLevelLocks;
	public GameObject [] mLevelSkulls;
	void Awake (){
		mInstance = this;

		GameData.SetLevelLock(0);
	}
	public void showPopup(){
		iTween.ScaleTo(LevelSelectionPopup.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1f,"islocal",true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine));
		
		SetLevelLocks();
		SetLevelSkulls();
	}
	public void ClosePopup(){
		iTween.ScaleTo(LevelSelectionPopup.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0,"islocal",true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine));
	}

	public void SetLevelLocks(){
		for(int i = 0; i<mLevelLocks.Length; i++){
			// A non-zero stored lock value means the level is open, so its lock overlay is hidden;
			// nothing here turns an overlay back on.
			if(GameData.GetLevelLock(i) != 0){
				mLevelLocks[i].SetActive(false);
			}
		}
	}
	public void SetLevelSkulls(){
		for(int i = 0; i<mLevelLocks.Length; i++){
			if(GameData.GetLevelLock(i) != 0){
				// Activates the first N children of the level's skull holder; for example, 2
				// skulls turns on children 0 and 1.
				for(int k = 0; k<GameData.GetLevelSkulls(i); k++){
					mLevelSkulls[i].gameObject.transform.GetChild(k).gameObject.SetActive(true);
				}
			}
		}
	}
	public void OnLevelSelect(int levelNo){
		GameData.SetCurrentLevel(levelNo);
		ClosePopup();
		PlayerSelectionHandler.mInstance.showPopup();
	}
}
