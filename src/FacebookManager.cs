/*
 * Gives other scripts the last-woken FacebookManager through mInstance; Login asks for
 * public_profile and email, and ShareLink posts mStoreLink.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Facebook login and sharing of the game's store link.
/// </summary>
public class FacebookManager : MonoBehaviour {

	#region Public Variables
	public static FacebookManager mInstance;
	public string mStoreLink = "https://play.google.com/store/apps/details?id=com.example.offroad.racing";
	#endregion

	#region Internal Methods
	void Awake () {
		mInstance = this;
	}

	public void Login() {
		FB.LogInWithReadPermissions (new List<string> { "public_profile", "email" });
	}

	public void ShareLink() {
		// new Uri throws if mStoreLink is not an absolute URI.
		FB.ShareLink (new Uri (mStoreLink));
	}
	#endregion
}
