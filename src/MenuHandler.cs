/*
 * Drives the main menu popup. Showing it snaps the panel to full scale and slides the title and
 * each button back to their local origin one after another, and closing does the reverse. The
 * leaderboard and achievement buttons hand off to the game services manager. Other scripts reach
 * this handler through the static instance set in Awake.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour {
	public static MenuHandler mInstance;
	public GameObject MenuPopup;
	public GameObject mTitleObj;
	public GameObject mStartObj;
	public GameObject mLeaderboardsObj;
	public GameObject mAchievementsObj;
	public GameObject mOptionsObj;
	public GameObject mAdditionalContentObj;
	// Use this for initialization
	void Awake () {
		mInstance = this;
	}
	
	public void showPopup(){
		iTween.ScaleTo(MenuPopup.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1f,"islocal",true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine));
		
		// Items arrive in a cascade: the title starts at once and takes 0.5s, then each button
		// starts 0.2s after the previous one (0.1, 0.3 and so on up to 0.9s) and takes 0.2s.
		iTween.MoveTo(mTitleObj.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "easetype", iTween.EaseType.easeInOutSine, "time", 0.5f));
		iTween.MoveTo(mStartObj.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.1f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo(mLeaderboardsObj.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.3f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo(mAchievementsObj.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.5f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo(mOptionsObj.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.7f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo(mAdditionalContentObj.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.9f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
	}
	
	public void ClosePopup(){
		iTween.ScaleTo(MenuPopup.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0,"islocal",true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine));
		
		// The title leaves to local x 1600 and the buttons to local x -1024, keeping the same
		// staggered delays but with an accelerating ease.
		iTween.MoveTo(mTitleObj.gameObject, iTween.Hash("X", 1600,"y",0,"islocal",true, "time", 0.2, "delay", 0,"easetype", iTween.EaseType.easeInExpo ));
		iTween.MoveTo(mStartObj.gameObject, iTween.Hash("X", -1024,"y",0,"islocal",true, "time", 0.2, "delay", 0.1f,"easetype", iTween.EaseType.easeInExpo ));
		iTween.MoveTo(mLeaderboardsObj.gameObject, iTween.Hash("X", -1024,"y",0,"islocal",true, "time", 0.2, "delay", 0.3f,"easetype", iTween.EaseType.easeInExpo ));
		iTween.MoveTo(mAchievementsObj.gameObject, iTween.Hash("X", -1024,"y",0,"islocal",true, "time", 0.2, "delay", 0.5f,"easetype", iTween.EaseType.easeInExpo ));
		iTween.MoveTo(mOptionsObj.gameObject, iTween.Hash("X", -1024,"y",0,"islocal",true, "time", 0.2, "delay", 0.7f,"easetype", iTween.EaseType.easeInExpo ));
		iTween.MoveTo(mAdditionalContentObj.gameObject, iTween.Hash("X", -1024,"y",0,"islocal",true, "time", 0.2, "delay", 0.9f,"easetype", iTween.EaseType.easeInExpo ));
	}
	public void OnLeaderboardSelect(){
		GameServicesManager.mInstance.OnShowLeaderBoardsUI();
	}
	public void OnAchievementSelect(){
		GameServicesManager.mInstance.OnShowAchievementsUI();
	}
	
    private void Update()
    {
		// Pressing R deletes every PlayerPrefs key and logs a message; this includes the ShowRate
		// key read by RateUsHandler.
		if(Input.GetKeyDown(KeyCode.R)){
			print("Prefs Cleared");
			PlayerPrefs.DeleteAll();
		}	
    }
}
