using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A new player: saved values wiped (in the tests' own file), the game started through the example's
/// host, the promotion server stand-in reached through http_proxy, and the game's prints kept.
/// </summary>
public abstract class Player {
	static readonly StringWriter mOut = new StringWriter ();

	static Player () {
		Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + PromoServer.Start (0));
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "OffroadRacing.Tests", "PlayerPrefs.txt");
		Engine.mOut = mOut;
	}

	protected Player () {
		PlayerPrefs.DeleteAll ();
		Social.mScores.Clear ();
		Social.mProgress.Clear ();
		GameMenu.mSelectedMenuScene = "Splash";
		Time.timeScale = 1;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.Start ();
	}

	/// <summary>
	/// Runs the commands and returns what the game printed meanwhile.
	/// </summary>
	protected static string Run (params string[] commands) {
		mOut.GetStringBuilder ().Clear ();
		foreach (var command in commands) {
			Host.Run (command);
		}
		return mOut.ToString ();
	}

	protected static GameObject Find (string name) => Engine.Find (name);

	protected static Text Label (string name) => Find (name).GetComponent<Text> ();

	protected static bool Shown (string name) => Find (name).transform.localScale == new Vector3 (1, 1, 1);
}
