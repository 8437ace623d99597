/*
 * Enables XR rendering on start and resets the attached camera's aspect ratio.
 */
using UnityEngine;
using UnityEngine.XR;

public class ActivateVR : MonoBehaviour
{
    void Start()
    {
        XRSettings.enabled = true;
        Camera parentCam = GetComponent<Camera>();
        parentCam.ResetAspect();
    }  
}
