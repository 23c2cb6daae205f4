using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps an interstitial loaded and shows it when asked; a closed one is replaced by a new load.
/// </summary>
public class AdmobManager : MonoBehaviour {

	#region Public Variables
	public static AdmobManager mInstance;
	public string mInterstitialUnitId = "interstitial";
	#endregion

	#region Private Variables
	private InterstitialAd mInterstitial;
	#endregion

	#region Internal Methods
	void Awake () {
		mInstance = this;
		RequestInterstitial ();
	}

	public void ShowInterstitial() {
		if (mInterstitial.IsLoaded ()) {
			mInterstitial.Show ();
		} else {
			RequestInterstitial ();
		}
	}
	#endregion

	#region Private Methods
	private void RequestInterstitial() {
		mInterstitial = new InterstitialAd (mInterstitialUnitId);
		mInterstitial.OnAdClosed += RequestInterstitial;
		mInterstitial.LoadAd (new AdRequest ());
	}
	#endregion
}
