using UnityEngine;

/// <summary>
/// Turns the object from the device's tilt where there is no gyro: pitch and roll follow the
/// accelerometer, the yaw is left to MoveCamera.
/// </summary>
public class AcceleroGyro : MonoBehaviour {

	public float sensibility = 90f;

	void Update () {
		Vector3 tilt = Input.acceleration;
		transform.localEulerAngles = new Vector3 (-tilt.z * sensibility, transform.localEulerAngles.y, -tilt.x * sensibility);
	}
}
