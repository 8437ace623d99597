using UnityEngine;
using System.Collections;

/// <summary>
/// Each frame, checks conditionObjects against triggerEvent, combined by booleanOption, and runs
/// action once each time the condition comes to hold: with AND, all objects in the state (an empty
/// array too); with OR, at least one.
/// </summary>
public class conditionalAction : MonoBehaviour {
	public GameObject[] conditionObjects;
	public KindOfEvents triggerEvent;
	public Options booleanOption;
	public GameObject target;
	public Actions action;
	public AudioClip sound;
	public int AnimState;
	public bool ReturnToZeroState;
	private AudioSource audio1;
	private bool flag;
	private bool runned;
	public Vector3 forceVector;

	public enum Actions
	{
		Activate,
		Deactivate,
		Destroy,
		Animate,
		ApplyForce,
		OnlySound
	}

	public enum KindOfEvents
	{
		onActivation,
		OnDeactivation
	}

	public enum Options
	{
		AND,
		OR
	}
	
	void Start () { 
	}

	void OnEnable()
	{	
		runned = false;
	}

	void Update () {
		// flag is cleared at the start of every frame, so only the current active states count.
		flag = false;
			
		// LOGIC AND
		if (booleanOption == Options.AND) {
			foreach (GameObject i in conditionObjects) {
				// Under AND, one object not in the state named by triggerEvent blocks the action.
				switch (triggerEvent) {
				case KindOfEvents.onActivation:
					if (!i.activeSelf) {
						flag = true;
					}
					break;
				case KindOfEvents.OnDeactivation:
					if (i.activeSelf) {
						flag = true;
					}
					break;
				}
			}
				
			if (!flag) {		
					runAction ();		
			} else {
				runned = false;
			}
		} else { //LOGIC OR
			
			foreach (GameObject i in conditionObjects) {
				switch (triggerEvent) {
				case KindOfEvents.onActivation:
					if (i.activeSelf) {
						flag = true;
					}
					break;
				case KindOfEvents.OnDeactivation:
					if (!i.activeSelf) {
						flag = true;
					}
					break;
				}
			}
				
			if (flag) {		
					runAction ();
			} else {
				runned = false;
				Debug.Log ("Runned:" + runned);
			}
		}
	}
		
	/// <summary>
	/// A null target means the action applies to this component's own GameObject.
	/// </summary>
	private void runAction () {
		if (runned) {
			return;
		}
		runned = true;
		GameObject t;
		if (target == null) {
			t = this.gameObject;
		} else {
			t = target;
		}

		switch (action) {	
		case Actions.Activate:
			t.SetActive (true);
			break;
		case Actions.Deactivate:
			t.SetActive (false);
			break;
		case Actions.ApplyForce:
			// ApplyForce needs a Rigidbody on the target and Animate needs an Animator. Otherwise
			// GetComponent returns null and the next line throws.
			Rigidbody rb = t.GetComponent<Rigidbody> ();
			rb.AddForce (forceVector,ForceMode.Force);
			break;
		case Actions.Destroy:
			Destroy (t);
			break;
		case Actions.Animate:
			Animator animator = t.GetComponent<Animator> ();
			animator.SetInteger ("state", AnimState);
			if (ReturnToZeroState) {
				StartCoroutine (setAnimState (animator, 0));
			}
			break;
		case Actions.OnlySound:
			break;
		}
		
		//check if there is a sound to play
		if (sound) {	
			// One AudioSource is added on the first run and reused after.
			if (audio1 == null) {
				audio1 = this.gameObject.AddComponent<AudioSource> ();
			}
			audio1.clip = sound;
			audio1.Play ();		
		}
	}

	/// <summary>
	/// After 0.2 s the animator's "state" returns to 0, so AnimState is held only briefly.
	/// </summary>
	IEnumerator setAnimState(Animator anim , int state)
	{
		yield return new WaitForSeconds (0.2f);
		anim.SetInteger ("state", 0);
	}
}
