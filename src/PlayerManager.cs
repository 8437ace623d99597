using UnityEngine;

/// <summary>
/// Keeps where the player stood at start, so that Center can put it back there.
/// </summary>
public class PlayerManager : MonoBehaviour {

	private Vector3 startPosition;

	void Awake () {
		startPosition = transform.position;
	}

	public void Center () {
		transform.position = startPosition;
	}
}
