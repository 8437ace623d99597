/*
 * Each activation clears the board and then switches this object off again, acting as a one-shot
 * trigger.
 */
using UnityEngine;

public class DiceDestroyer : MonoBehaviour {
	public BoardManager board;
	void OnEnable()
	{
		board.Clear ();
		this.gameObject.SetActive (false);
	}


}
