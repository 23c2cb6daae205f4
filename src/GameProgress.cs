/*
 * Keeps the level timer. Awake picks the time limit for the current level, and Update adds frame
 * time while isTimerON is set, refreshing the stars and the mm:ss label. The star count drops as
 * elapsed time passes a third and then half of the limit. The result popups read mCurrentTimer and
 * mMaxTimer, and crash handlers stop the timer by clearing isTimerON.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameProgress : MonoBehaviour {

	#region Public Variables
	public float mCurrentTimer;
	public float mMaxTimer = 60;
	public bool isTimerON;
	int stopUpdateTime;
	public GameObject timmerSet;
	public static GameProgress Agent;
	public Text mTimerText;
	public int stopTimeOnFall;
	#endregion

	#region Internal Methods
	void Awake () {
		Agent = this;
		// A negative level index hides the timer panel.
		if (GameData.GetCurrentLevel() < 0){
			timmerSet.SetActive(false);
		}

		// Limits in seconds: levels 0-9 get 180, 10-20 get 240, 21-30 get 360, 31-35 get 480 and
		// 36-39 get 600; any other level keeps the Inspector value, 60 by default.
		switch (GameData.GetCurrentLevel ()) {
		case 0:
			mMaxTimer = 3 * 60;
			break;
		case 1:
			mMaxTimer = 3 * 60;
			break;
		case 2:
			mMaxTimer = 3 * 60;
			break;
		case 3:
			mMaxTimer = 3 * 60;
			break;
		case 4:
			mMaxTimer = 3 * 60;
			break;
		case 5:
			mMaxTimer = 3 * 60;
			break;
		case 6:
			mMaxTimer = 3 * 60;
			break;
		case 7:
			mMaxTimer = 3 * 60;
			break;
		case 8:
			mMaxTimer = 3 * 60;
			break;
		case 9:
			mMaxTimer = 3 * 60;
			break;
		case 10:
			mMaxTimer = 4 * 60;
			break;
		case 11:
			mMaxTimer = 4 * 60;
			break;
		case 12:
			mMaxTimer = 4 * 60;
			break;
		case 13:
			mMaxTimer = 4 * 60;
			break;
		case 14:
			mMaxTimer = 4 * 60;
			break;
		case 15:
			mMaxTimer = 4 * 60;
			break;
		case 16:
			mMaxTimer = 4 * 60;
			break;
		case 17:
			mMaxTimer = 4 * 60;
			break;
		case 18:
			mMaxTimer = 4 * 60;
			break;
		case 19:
			mMaxTimer = 4 * 60;
			break;
		case 20:
			mMaxTimer = 4 * 60;
			break;
		case 21:
			mMaxTimer = 6 * 60;
			break;
		case 22:
			mMaxTimer = 6 * 60;
			break;
		case 23:
			mMaxTimer = 6 * 60;
			break;
		case 24:
			mMaxTimer = 6 * 60;
			break;
		case 25:
			mMaxTimer = 6 * 60;
			break;
		case 26:
			mMaxTimer = 6 * 60;
			break;
		case 27:
			mMaxTimer = 6 * 60;
			break;
		case 28:
			mMaxTimer = 6 * 60;
			break;
		case 29:
			mMaxTimer = 6 * 60;
			break;
		case 30:
			mMaxTimer = 6 * 60;
			break;
		case 31:
			mMaxTimer = 8 * 60;
			break;
		case 32:
			mMaxTimer = 8 * 60;
			break;
		case 33:
			mMaxTimer = 8 * 60;
			break;
		case 34:
			mMaxTimer = 8 * 60;
			break;
		case 35:
			mMaxTimer = 8 * 60;
			break;
		case 36:
			mMaxTimer = 10 * 60;
			break;
		case 37:
			mMaxTimer = 10 * 60;
			break;
		case 38:
			mMaxTimer = 10 * 60;
			break;
		case 39:
			mMaxTimer = 10 * 60;
			break;
		default:
			break;
		}
	}

	public void SetTimerON(){
		isTimerON = true;
	}

	void Update () {
		if (isTimerON) {
			mCurrentTimer += 1 * Time.deltaTime;
			UpdateStars ();
			DisplayTimer ();
		}
		// Holding the up arrow starts the timer, which then keeps running after the key is
		// released.
		if (Input.GetKey (KeyCode.UpArrow)) {
			isTimerON = true;
		}
	}
	#endregion

	#region Private Methods
	void UpdateStars() {
		// Example with a 180 s limit: up to 60 s gives 3 stars, up to 90 s gives 2, and anything
		// later gives 1.
		if (mCurrentTimer <= mMaxTimer / 3) {
			StarCounter.mInstance.SetStars (3);
		} else if (mCurrentTimer <= mMaxTimer / 2) {
			StarCounter.mInstance.SetStars (2);
		} else {
			StarCounter.mInstance.SetStars (1);
		}
	}

	void DisplayTimer() {
		// 125.7 s shows as 02:05, because Floor drops the fraction before formatting.
		mTimerText.text = string.Format("{0:00}:{1:00}", Mathf.Floor(mCurrentTimer / 60), Mathf.Floor(mCurrentTimer % 60));
	}
	#endregion
}
