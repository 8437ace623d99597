/*
 * Moves Objectmoves each frame at speed units per second along every world axis whose flag is set.
 * Steps for several flags add up, so toX and toY together move it diagonally.
 */
using UnityEngine;

public class CubesMoves : MonoBehaviour {

	public GameObject Objectmoves;
	public float speed;

	public bool toX;
	public bool toY;
	public bool toZ;

	Vector3 directionX;
	Vector3 directionY;
	Vector3 directionZ;
	Vector3 directions;

	// Use this for initialization
	void Start () {
		
		directions = Vector3.zero;

		// directions is zero here, so each axis vector is just the unit vector for that axis.
		directionX = directions + new Vector3 (1f, 0f, 0f);
		directionY = directions + new Vector3 (0f, 1f, 0f);
		directionZ = directions + new Vector3 (0f, 0f, 1f);

	}

	// Update is called once per frame
	void Update () {

		//Follow the direction chosen
		if (toX) {
			// Scaling by Time.deltaTime makes the movement per second independent of frame rate:
			// speed 2 over a 0.5 s frame moves 1 unit.
			Objectmoves.transform.position += directionX * speed * Time.deltaTime;
		}
		
		if (toY) {
			Objectmoves.transform.position += directionY * speed * Time.deltaTime;

		}
		
		if (toZ) {
			Objectmoves.transform.position += directionZ * speed * Time.deltaTime;
		}
	}
}
