using UnityEngine;

/// <summary>
/// Turns the object round its y axis by a one-finger or mouse drag.
/// </summary>
public class MoveCamera : MonoBehaviour {

	public float speed = 0.1f;
	private Vector3 lastMousePosition;
	private bool dragging;

	void Update () {
		if (Input.touchCount == 1) {
			Turn (Input.GetTouch (0).deltaPosition.x);
		} else if (Input.GetMouseButton (0)) {
			if (dragging) {
				Turn (Input.mousePosition.x - lastMousePosition.x);
			}
			lastMousePosition = Input.mousePosition;
			dragging = true;
		} else {
			dragging = false;
		}
	}

	void Turn (float distance) {
		Vector3 angles = transform.localEulerAngles;
		angles.y -= distance * speed;
		transform.localEulerAngles = angles;
	}
}
