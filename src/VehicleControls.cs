/*
 * Keeps the touch control mode in the range 0 to 2. It shows the matching control object, saves
 * the choice through GameData and passes it to RCC_MobileButtons.
 */
using UnityEngine;

public class VehicleControls : MonoBehaviour {

	private int activeController;
	public GameObject[] controlModeObj;

	void Start () {
		activeController = GameData.GetControleMode();
		controlModeObj [activeController].SetActive(true);
		SetControlMode (activeController);
	}

	public void SetControlMode(int mActiveControlMode) {
		RCC_MobileButtons.agent.ChangeController (mActiveControlMode);
	}

	public void PreviousControlMode() {
		controlModeObj [activeController].SetActive(false);
		activeController ++;
		// PreviousControlMode steps up and wraps 2 to 0; NextControlMode steps down and wraps 0 to
		// 2.
		if (activeController > 2) {
			activeController = 0;
		}
		controlModeObj [activeController].SetActive(true);
		GameData.SetControleMode(activeController);
		SetControlMode (activeController);
	}

	public void NextControlMode() {
		controlModeObj [activeController].SetActive(false);
		activeController --;
		if (activeController < 0) {
			activeController = 2;
		}
		controlModeObj [activeController].SetActive(true);
		GameData.SetControleMode(activeController);
		SetControlMode (activeController);
	}
}
