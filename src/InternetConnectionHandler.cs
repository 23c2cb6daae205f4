/*
 * Shows a no-connection popup when the device reports no network, and reloads the current scene
 * when asked to retry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InternetConnectionHandler : MonoBehaviour {

	public static InternetConnectionHandler mInstance;
	public GameObject noInterNetPopUp;

	public GameObject mIndexMenu;
	
	// Use this for initialization
	void Awake () {
		 mInstance = this;
	}

	void OnEnable (){
		if(mIndexMenu.activeSelf == false)
			CheckInternetConnection();
	}

	/// <summary>
	/// Returns true, and scales the popup up almost at once, only when no network is reported; a
	/// reachable network returns false and leaves the popup as it is.
	/// </summary>
	public bool CheckInternetConnection(){
		if(Application.internetReachability == NetworkReachability.NotReachable){
			iTween.ScaleTo(noInterNetPopUp.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f,"time",0.01f,"delay",0f ));
			return true;
		}
		return false;
	}
	public void RetryInternetConnection(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
}
