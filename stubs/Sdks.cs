// Stand-ins for the AdMob and Facebook SDKs, as far as the game's managers call them: an interstitial
// that is loaded and shown, a login with the permissions asked and a shared link. They print what they
// are asked and reach no server.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class InterstitialAd
	{
		readonly string mAdUnitId;
		bool mLoaded;
		public event Action OnAdClosed;

		public InterstitialAd (string adUnitId) {
			mAdUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			mLoaded = true;
		}

		public bool IsLoaded () => mLoaded;

		public void Show () {
			Engine.mOut.WriteLine ("AdMob: interstitial " + mAdUnitId + " shown");
			mLoaded = false;
			OnAdClosed?.Invoke ();
		}
	}
}

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn;

		public static void LogInWithReadPermissions (IEnumerable<string> permissions) {
			IsLoggedIn = true;
			Engine.mOut.WriteLine ("Facebook: logged in with " + string.Join (", ", permissions));
		}

		public static void ShareLink (Uri contentURL) {
			Engine.mOut.WriteLine ("Facebook: shared " + contentURL);
		}
	}
}
