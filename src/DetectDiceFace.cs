/*
 * Sits on one die face's trigger and reports that face's name to BoardManager once, when the die's
 * Rigidbody has stopped and the trigger touches the object named DicePlane. rolling starts true
 * and is cleared after reporting, so later frames do nothing. Entering DicePlane also plays
 * diceSound.
 */
using UnityEngine;

public class DetectDiceFace : MonoBehaviour {

	public AudioClip diceSound;
	private GameObject ParentDice;
	private Rigidbody rb;
	private bool isMoving = false;
	private bool faceTouching = false;
	private bool rolling = false;
	private AudioSource audioSource;
	void Start () {
		rolling = true;
		// The Rigidbody is looked up on this object or its parents, so the face can be a child of
		// the die.
		rb = GetComponentInParent<Rigidbody> ();
		audioSource = this.gameObject.AddComponent<AudioSource> ();
		audioSource.clip = diceSound;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!rolling){
			return;
		}
			
		// Each axis must be approximately zero; any visible jitter still counts as moving.
		if (Mathf.Approximately (rb.velocity.y, 0f) && Mathf.Approximately (rb.velocity.x, 0f) && Mathf.Approximately (rb.velocity.z, 0f)) {
			isMoving = false;
		} else {
			isMoving = true;
		}
			
		if (!isMoving && faceTouching) {
			rolling = false;
			BoardManager bm = FindObjectOfType<BoardManager> ();
			// The face object's own name is the value passed to the board.
			bm.SetValue (name);
		}
	}

	void OnTriggerEnter(Collider other) {

		if (other.gameObject.name != "DicePlane") { return; }
		audioSource.Play();
		faceTouching = true;

	}

	/// <summary>
	/// Only leaving DicePlane clears faceTouching.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if (other.gameObject.name != "DicePlane") { return; }
		faceTouching = false;
	}
}
