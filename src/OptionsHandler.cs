/*
 * Shows and hides the options popup, sliding its four buttons in with staggered delays and out to
 * either side, and opens the privacy policy page in the browser.
 */
using UnityEngine;

public class OptionsHandler : MonoBehaviour {
	public static OptionsHandler mInstance;
	public GameObject mOptionsPopup;
	public GameObject mResetButton;
	public GameObject mPrivacyPolicyButton;
	public GameObject mStatsButton;
	public GameObject mCreditsButton;
	void Awake(){
		mInstance = this;
	}
	public void showPopup(){
	// Unlike the other popups, this scale call has no islocal flag; its 0.01s time makes it close
	// to instant.
	iTween.ScaleTo(mOptionsPopup.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time",0.01f, "delay", 0f));
		// The reset and stats buttons start after 0.1s and the privacy policy and credits buttons
		// after 0.5s, each sliding to its local origin over 0.2s.
		iTween.MoveTo(mResetButton.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.1f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo(mPrivacyPolicyButton.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.5f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo(mStatsButton.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.1f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo(mCreditsButton.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.5f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
	}
	public void ClosePopup(){
		iTween.ScaleTo(mOptionsPopup.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0f, "time",0.01f, "delay", 0));
		// All four buttons leave at once, with no delay: reset and privacy policy go to local x
		// 1024, stats and credits to local x -1024.
		iTween.MoveTo(mResetButton.gameObject, iTween.Hash("X",1024,"y",0,"islocal",true, "time", 0.2, "delay", 0,"easetype", iTween.EaseType.easeInExpo ));
		iTween.MoveTo(mPrivacyPolicyButton.gameObject, iTween.Hash("X",1024,"y",0,"islocal",true, "time", 0.2, "delay", 0,"easetype", iTween.EaseType.easeInExpo ));
		iTween.MoveTo(mStatsButton.gameObject, iTween.Hash("X",-1024,"y",0,"islocal",true, "time", 0.2, "delay", 0,"easetype", iTween.EaseType.easeInExpo ));
		iTween.MoveTo(mCreditsButton.gameObject, iTween.Hash("X",-1024,"y",0,"islocal",true, "time", 0.2, "delay", 0,"easetype", iTween.EaseType.easeInExpo ));
	}
	public void OnPrivacyPolicy(){
		Application.OpenURL("http://www.studio.example/privacypolicy.html");
	}
}
