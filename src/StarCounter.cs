/*
 * Shows the in-game star rating. SetStars turns every star off, then turns on the first mCount,
 * which must not exceed mStars.Length.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarCounter : MonoBehaviour {

	#region Public Variables
	public static StarCounter mInstance;
	public GameObject[] mStars;
	#endregion

	#region Internal Methods
	void Awake () {
		mInstance = this;	
	}

	void ResetStars () {
		for (int i = 0; i < mStars.Length; i++) {
			mStars [i].SetActive (false);
		}
	}

	public void SetStars(int mCount) {
		ResetStars ();
		for (int i = 0; i < mCount; i++) {
			mStars [i].SetActive (true);
		}
	}
	#endregion
}
