/*
 * Highlights one menu button at a time by turning on its flare and recoloring its label, starting
 * with the first button.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuButtonsHandler : MonoBehaviour {

	public GameObject [] FlareObj;
	public Text [] mButtonText;
	public Color mNormalColor;
	public Color mHighlightColor;
	// Use this for initialization
	void Start () {
		HighlightButton(0);
	}
	void ResetToNormal(){
		// FlareObj and mButtonText are parallel arrays, so mButtonText needs at least as many
		// entries as FlareObj.
		for(int i = 0; i< FlareObj.Length; i++){
			FlareObj[i].SetActive(false);
			mButtonText[i].color = mNormalColor;
		}
	}
	public void HighlightButton(int mTarget){
		ResetToNormal();
		FlareObj[mTarget].SetActive(true);
		mButtonText[mTarget].color = mHighlightColor;
	}
}
