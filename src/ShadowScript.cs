using UnityEngine;

/// <summary>
/// Solid ball shadow position bounder.
/// </summary>
public class ShadowScript : MonoBehaviour {

	private GameObject ball;
	public string BallName;

	// Use this for initialization
	void Start () {
		// The ball is a sibling, found by name under the shared parent.
		this.ball = transform.parent.transform.FindChild(this.BallName).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed ball compares equal to null in Unity, so the lookup by name is retried.
		if(this.ball == null) {
			this.ball = transform.parent.transform.FindChild(this.BallName).gameObject;
		} else {
			// Follows the ball every frame, 0.3 units higher on y.
			this.transform.position = new Vector3(this.ball.transform.position.x, this.ball.transform.position.y + 0.3f, this.ball.transform.position.z);
		}
	}
}
