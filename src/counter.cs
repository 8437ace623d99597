using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts hits from ToucherTag or ToucherObject, shows the count in textObject, and at finalValue
/// activates objectToActive and stops for good.
/// </summary>
public class counter : MonoBehaviour {

	public Text textObject;
	public int finalValue = 9999;
	public Modes mode;
	public AudioClip touchSound;
	public AudioClip finalSound;

	[Header("Reached value options")]
	public int initialValue;
	public GameObject objectToActive;
	public bool showNOfM;

	[Header("Collision options")]
	public GameObject ToucherObject;
	public string ToucherTag;
	//if set to true, the object will be deactivated when collide
	public bool DeactivateOnTouch;
	private int count;
	private AudioSource audio1;
	private AudioSource audio2;
	private  bool ended;

	public enum Modes
	{
		increase = 1,
		decrease = 2
	}
		
	void Start () {
		audio1 = this.gameObject.AddComponent<AudioSource> ();
		audio1.clip = touchSound;
	}

	/// <summary>
	/// Disabling resets the count but not the text or ended, so a finished counter stays finished.
	/// </summary>
	void OnDisable()	{
		count = 0;
	}

	private void countAction ()
	{
		if (ended) {
			return;
		}
		if (mode == Modes.increase) {
			increase ();
		} 
		if (mode == Modes.decrease) {
			decrease ();
		} 
	}

	public void increase () {
		if (ended) {
			return;
		}
		// The next value is parsed from the displayed text, before the "/" when showNOfM.
		count = System.Convert.ToInt32 (textObject.text.Split ('/') [0]) + 1;
		audio1.Play ();

		// The object is hidden and stops colliding after one touch; a missing MeshRenderer or
		// Collider is passed over.
		try {
			MeshRenderer mr = GetComponent<MeshRenderer> ();
			if (mr != null) {
				mr.enabled = false;
			}
			Collider c = GetComponent<Collider> ();
			c.enabled = false;
		} catch {
		}

		change ();
	}

	public void decrease(){
		if (ended) {
			return;
		}
		count = System.Convert.ToInt32 (textObject.text.Split ('/') [0]) - 1;
		audio1.Play ();
		change ();
		if (DeactivateOnTouch) {
			this.gameObject.SetActive (false);
		}
	}

	public void change ()
	{
		if (ended) {
			return;
		}
		if (showNOfM) {
			textObject.text = count.ToString() + "/" + finalValue.ToString (); 
		} else {
			textObject.text = count.ToString(); 
		}
		// Exact match only: a count that steps past finalValue never triggers the end.
		if (count == finalValue) {
			objectToActive.SetActive (true);	
			ended = true;
			audio2 = this.gameObject.AddComponent<AudioSource> ();
			audio2.clip = finalSound;
			audio2.Play ();
		}
	}

	void OnCollisionEnter(Collision collision) {
		if (ToucherTag != string.Empty) {
			if (collision.gameObject.tag == ToucherTag) {
				countAction ();
			} 
		} 
		// Tag and name are checked separately, so a collider matching both counts twice.
		if (ToucherObject != null) {
			if (collision.gameObject.name == ToucherObject.name) {
				countAction ();
			}
		}
	}
}
