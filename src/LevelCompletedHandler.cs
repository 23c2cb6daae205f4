/*
 * Shows the level-complete popup once per scene. It plays a sound and an interstitial ad, counts
 * the finish, and rates the elapsed time at 1 to 3 skulls. Coins, diamonds and skulls from that
 * rating go into GameData, then the buttons animate in and the stars appear one at a time. The
 * rating thresholds match GameProgress.UpdateStars, so the stars shown during play match the
 * result.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelCompletedHandler : MonoBehaviour {

	#region Public Variables
	public static LevelCompletedHandler mInstance;
	public GameObject mLevelFinishedPopup;
	public Text mTimer;
	public GameObject mRetryObj;
	public GameObject mNextObj;
	public GameObject mEarnedCoinsObj;
	public GameObject mEarnedDiamondsObj;
	public GameObject[] mStarObj;
	public int SkullsAchieved;
	public int CoinsAchieved;
	public int DiamondsAchieved;
	public Text CoinsEarned;
	public Text DiamondsEarned;
	/// <summary>
	/// Private and never cleared here, so a second showPopup call in the same scene does nothing.
	/// </summary>
	private bool isActive;
	#endregion

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	public void showPopup() {
		if (!isActive) {
			isActive = true;
			AdmobManager.mInstance.ShowInterstitial ();
			this.gameObject.GetComponent<AudioSource> ().Play ();
			GameData.SetMissionFinishes(GameData.GetMissionFinishes() + 1);
			UpdateResults ();
			iTween.ScaleTo (mLevelFinishedPopup.gameObject, iTween.Hash ( "x", 1, "y", 1, "z", 1f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
			// The buttons and reward panels start moving 0.5 s after the popup opens, plus each
			// tween's own 0.6 s delay.
			Invoke ("TweenAnimation", 0.5f);
			GameData.SetRateTime (GameData.GetRateTime () + 1);
		}
	}

	public void ClosePopup() {
		iTween.ScaleTo (mLevelFinishedPopup.gameObject, iTween.Hash ( "x", 0, "y", 0, "z", 0f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
	}
	#endregion

	#region Private Methods
	private void TweenAnimation() {
		iTween.MoveTo (mRetryObj.gameObject, iTween.Hash ("position", new Vector3 (0, 0, 0), "islocal", true, "delay", 0.6f, "easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo (mNextObj.gameObject, iTween.Hash ("position", new Vector3 (0, 0, 0), "islocal", true, "delay", 0.6f, "easetype", iTween.EaseType.easeInOutSine, "time", 0.2f));
		iTween.MoveTo (mEarnedCoinsObj.gameObject, iTween.Hash ("position", new Vector3 (0, 0, 0), "islocal", true, "delay", 0.6f, "easetype", iTween.EaseType.easeInOutSine, "time", 0.1f));
		iTween.MoveTo (mEarnedDiamondsObj.gameObject, iTween.Hash ("position", new Vector3 (0, 0, 0), "islocal", true, "delay", 0.6f, "easetype", iTween.EaseType.easeInOutSine, "time", 0.3f));
	}

	private void UpdateResults () {
		mTimer.text = string.Format("{0:00}:{1:00}",Mathf.Floor(GameProgress.Agent.mCurrentTimer / 60), Mathf.Floor(GameProgress.Agent.mCurrentTimer % 60));
		GameData.SetLevelLock(GameData.GetCurrentLevel() + 1);

		// Reward tier by level: 0-10 gives 1, 11-20 gives 2, 21-30 gives 3, 31-40 gives 4; any
		// other index keeps 1.
		int multiplyer = 1;
		if (GameData.GetCurrentLevel () >= 0 && GameData.GetCurrentLevel () <= 10) {
			multiplyer = 1;
		} else if (GameData.GetCurrentLevel () >= 11 && GameData.GetCurrentLevel () <= 20) {
			multiplyer = 2;
		} else if (GameData.GetCurrentLevel () >= 21 && GameData.GetCurrentLevel () <= 30) {
			multiplyer = 3;
		}else if (GameData.GetCurrentLevel () >= 31 && GameData.GetCurrentLevel () <= 40) {
			multiplyer = 4;
		}

		if (GameProgress.Agent.mCurrentTimer <= GameProgress.Agent.mMaxTimer / 3) {
			SkullsAchieved = 3;
		} else if (GameProgress.Agent.mCurrentTimer <= GameProgress.Agent.mMaxTimer / 2) {
			SkullsAchieved = 2;
		} else {
			SkullsAchieved = 1;
		}

		// Example: level 12 has a 240 s limit; finishing in 70 s is under 80 s, so 3 skulls,
		// 1000*3*2 = 6000 coins and 6 diamonds.
		CoinsAchieved = 1000 * SkullsAchieved * multiplyer;
		DiamondsAchieved = SkullsAchieved * multiplyer;
		CoinsEarned.text = CoinsAchieved.ToString ();
		DiamondsEarned.text = DiamondsAchieved.ToString ();
		// Both the total and the overall counters grow; SaveMeHandler spends from the diamond
		// total.
		GameData.SetTotalCoins(GameData.GetTotalCoins() + CoinsAchieved);
		GameData.SetOverallCoins (GameData.GetOverallCoins() + CoinsAchieved);
		GameData.SetTotalDiamonds(GameData.GetTotalDiamonds() + DiamondsAchieved);
		GameData.SetOverallDiamonds (GameData.GetOverallDiamonds() + DiamondsAchieved);
		GameData.SetLevelSkulls(GameData.GetCurrentLevel(), SkullsAchieved);
		GameData.SetOverallSkulls (GameData.GetOverallSkulls() + SkullsAchieved);
		StartCoroutine (DisplayStars());
	}

	private IEnumerator DisplayStars () {
		// Each star waits 0.5 s before appearing, so three stars take 1.5 s, and mStarObj needs at
		// least three entries.
		for (int i = 0; i < SkullsAchieved; i++) {
			yield return new WaitForSeconds (0.5f);
			mStarObj [i].SetActive (true);
		}
	}
	#endregion
}
