using UnityEngine;

/// <summary>
/// Rotates the object by a random angle on start.
/// </summary>
public class RotateRandom : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Integer Range, so each axis turns by a whole degree from 0 to 359.
		this.transform.Rotate (new Vector3 (Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));
	}
}
