/*
 * Shows one tip from a fixed list when the scene starts, advancing an index that wraps back to the
 * first tip after the last one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsHandler : MonoBehaviour {
	public Text TipText;
	/// <summary>
	/// Starts at -1 so that the first UpdateTip call shows tip 0.
	/// </summary>
	int mCurrentTip = -1;
	public string [] mTips = {"Unlock highest rank vehicles for better handling",
								"Learn to slow down while climbing/taking curves",
								 "Make small jumps to balance your vehicle",
								 "Unlock every trophy/achievement in the game",
								 "Keep an eye on obstacles to change course accordingly",
								 "Check daily rewards for bigger prizes"};
	void Start () {
		UpdateTip();
	}
	void UpdateTip(){
		mCurrentTip++;
		if(mCurrentTip >= mTips.Length){
			mCurrentTip = 0;
		}
		TipText.text = mTips[mCurrentTip];
	}
}
