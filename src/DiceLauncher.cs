/*
 * Each enable resets the board's dice counter to zero, then rolls.
 */
using UnityEngine;

public class DiceLauncher : MonoBehaviour {
	public BoardManager rolldice;
	void OnEnable()
	{
		rolldice.diceCounter = 0;
		rolldice.Roll ();
	}
}
