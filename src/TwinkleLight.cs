using UnityEngine;

/// <summary>
/// Light that dim its light randomly between mimimum and maximum values
/// </summary>
public class TwinkleLight : MonoBehaviour {

    //light to dimm
    private Light lightToTwink;

    //minimum and maximum values
    public float minimumValue;
    public float maximumValue;


    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start () {

        //get the light belonging current object
        lightToTwink = GetComponent<Light>();

    }
	
	/// <summary>
    /// Update this instance.
    /// </summary>
	void Update () {

        //dimm the light randomly
        lightToTwink.intensity = Random.Range(minimumValue, maximumValue);

    }
}
