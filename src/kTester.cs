/*
 * Holds two Inspector integers; its OnEnable body is empty.
 */
using UnityEngine;

public class kTester : MonoBehaviour {

	public int TargetLevel;
	public int TargetVehicle;

	void OnEnable() {
	}
}
