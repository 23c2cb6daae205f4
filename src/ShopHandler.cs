/*
 * Shows and hides the shop panel by scaling it to 1 or 0 over 0.01 s, so it appears or vanishes
 * almost at once.
 */
using UnityEngine;

public class ShopHandler : MonoBehaviour {

	public static ShopHandler mInstance;
	public GameObject ShopPopup;

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	public void showPopup() {
		iTween.ScaleTo (ShopPopup.gameObject, iTween.Hash ( "x", 1, "y", 1, "z", 1f, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
	}

	public void ClosePopup() {
		iTween.ScaleTo (ShopPopup.gameObject, iTween.Hash ( "x", 0, "y", 0, "z", 0, "islocal", true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine)); 
	}
	#endregion
}
