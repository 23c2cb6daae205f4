// Stand-ins for the car-controller asset's parts that the game calls: the controller's canControl
// switch, the camera that follows the player's car and the mobile buttons' control type. No driving.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true;
}

public class RCC_Camera : MonoBehaviour
{
	public static RCC_Camera mInstance;
	public GameObject playerCar;

	void Awake () {
		mInstance = this;
	}

	public void SetPlayerCar (GameObject player) {
		playerCar = player;
		print ("RCC_Camera: following " + player.name);
	}
}

public class RCC_MobileButtons : MonoBehaviour
{
	public static RCC_MobileButtons agent;
	public int controllerType;

	void Awake () {
		agent = this;
	}

	public void ChangeController (int type) {
		controllerType = type;
		print ("RCC_MobileButtons: controller " + type);
	}
}
