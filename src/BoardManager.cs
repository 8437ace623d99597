using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rolls the board's dice and shows their total once every die has reported the face on top.
/// </summary>
public class BoardManager : MonoBehaviour {

	public GameObject dicePrefab;
	public int numberOfDice = 2;
	public float launchForce = 5f;
	public Text totalText;
	public int diceCounter;

	private int total;
	private List<GameObject> dice = new List<GameObject> ();

	/// <summary>
	/// Clears the last roll, then throws each die with a random rotation and push.
	/// </summary>
	public void Roll () {
		Clear ();
		for (int i = 0; i < numberOfDice; i++) {
			Quaternion rotation = Quaternion.Euler (Random.Range (0f, 360f), Random.Range (0f, 360f), Random.Range (0f, 360f));
			GameObject die = Instantiate (dicePrefab, transform.position, rotation);
			Vector3 push = new Vector3 (Random.Range (-1f, 1f), 1f, Random.Range (-1f, 1f));
			die.GetComponent<Rigidbody> ().AddForce (push * launchForce, ForceMode.Impulse);
			dice.Add (die);
		}
	}

	/// <summary>
	/// Called by DetectDiceFace with the name of the face on DicePlane, which is the die's value.
	/// </summary>
	public void SetValue (string value) {
		total += int.Parse (value);
		diceCounter++;
		if (diceCounter == numberOfDice) {
			totalText.text = total.ToString ();
		}
	}

	public void Clear () {
		foreach (GameObject die in dice) {
			Destroy (die);
		}
		dice.Clear ();
		total = 0;
		totalText.text = "";
	}
}
