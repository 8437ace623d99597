/*
 * Turns XR rendering off at start and resets this object's Camera aspect to the screen's.
 */
using UnityEngine;
using UnityEngine.XR;

public class DeactivateVR : MonoBehaviour {
	void Start () 
	{
		XRSettings.enabled = false;
		Camera cam = this.GetComponent<Camera> ();
		cam.ResetAspect ();
	}
}
