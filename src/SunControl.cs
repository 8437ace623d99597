using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Simple day-night rotation script
/// </summary>
public class SunControl : MonoBehaviour {

    //For rotate the object
    public Slider sliderX;
    public Slider sliderY;


    private float xRotation;
    private float yRotation;

    /// <summary>
    /// Changeds the x.
    /// </summary>
    public void changedX()
    {
        // The slider value is used directly as degrees, with no scaling.
        xRotation = sliderX.value;
    }

    /// <summary>
    /// Changeds the y.
    /// </summary>
    public void changedY()
    {
        yRotation = sliderY.value;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
	void Start () {

    }
	
	/// <summary>
    /// Update this instance.
    /// </summary>
	void Update () {

        // The rotation is rebuilt every frame from the two slider values, so any Z rotation or
        // rotation set by other code is overwritten.
        transform.localEulerAngles = new Vector3(xRotation, yRotation, 0);
        
	}
}
