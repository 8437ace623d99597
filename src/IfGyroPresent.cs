/*
 * On enable, turns the gyroscope on when the device has one. If detectgyro is set, it picks the
 * camera control: with a gyro, AcceleroGyro on acceGyroOff is disabled; without one, MoveCamera
 * and AcceleroGyro are enabled and GyroPanel is shown.
 */
using UnityEngine;

public class IfGyroPresent : MonoBehaviour {

	public bool detectgyro;
	public bool unitypresent;
	public GameObject acceGyroOff;
	public GameObject GyroPanel;
	public GameObject arCamera;



	void OnEnable () {
		if (SystemInfo.supportsGyroscope) {
			Input.gyro.enabled = true;
		} else {
			Input.gyro.enabled = false;
		}
		
		// With detectgyro false, neither branch runs and all components keep their state.
		if (detectgyro == true && Input.gyro.enabled == true) {
			acceGyroOff.GetComponent<AcceleroGyro> ().enabled = false;
		
		} else if (detectgyro == true && Input.gyro.enabled == false) {
			acceGyroOff.GetComponent<MoveCamera> ().enabled = true;
			acceGyroOff.GetComponent<AcceleroGyro> ().enabled = true;
			GyroPanel.SetActive(true);
		}
		
		if (unitypresent == true) {
		}
	}
}
