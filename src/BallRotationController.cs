using UnityEngine;

/// <summary>
/// This class is responseble to aplly simple effects to ball, like spin and fore/backwards force power
/// </summary>
public class BallRotationController : MonoBehaviour {

	private Vector3 ballScreenPosition;			//screen position of ball
	private Ray mouseRay;						//ray from mouse. Used to aplly effects
	private RaycastHit mouseRaycastHit;
	private Vector3 startPosition;
	private Quaternion startRotation;

	void Start() {
		this.startPosition = transform.position; 
		this.startRotation = transform.rotation;
	}

	public void RestorePosition() {
		transform.position = this.startPosition;
		transform.rotation = this.startRotation;
	}

	/// <summary>
	/// While the button is held over the object named WhiteBallRotation and the stick is not
	/// rotating, the ball's up axis points at the hit point, which sets the spin.
	/// </summary>
	void Update () {

		if (Input.GetButton("Fire1") && !(Game.GameController.Stick.rotating)) {
			this.mouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			if(Physics.Raycast(this.mouseRay, out this.mouseRaycastHit)) {
				if(this.mouseRaycastHit.transform.name == "WhiteBallRotation") {
					transform.up = (this.mouseRaycastHit.point - this.transform.position).normalized;
				}
			}
		}
	}

	/// <summary>
	/// The quaternion z component lies in -1..1, so the result lies in -5..5. A 90° turn about z
	/// gives z ≈ 0.707, or about 3.5.
	/// </summary>
	public float SideRotation() {
		return 5f * transform.rotation.z; 
	}


	public float ForwardRotation() {
		return 5.0f * -transform.rotation.x;
	}
}
