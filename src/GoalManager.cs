/*
 * On enable, hides both side canvases and recenters the player through PlayerManager.
 */
using UnityEngine;

public class GoalManager : MonoBehaviour {
	public GameObject canvasR;
	public GameObject canvasL;
	public PlayerManager pm;

	void OnEnable()
	{
			canvasL.SetActive (false);
			canvasR.SetActive (false);
			pm.Center();

	}
}
