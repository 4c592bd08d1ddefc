/*
 * A click moves the NewRoom_window object to 3 units below the position it had at Start.
 */
using UnityEngine;

public class HideNewRoomWindowScript : MonoBehaviour {
	private GameObject newRoomWindow;
	private Vector3 position;
	
	private void Start() {
		newRoomWindow = GameObject.Find("NewRoom_window");
		position = newRoomWindow.transform.position;
	}
	private void OnMouseDown() {
		newRoomWindow.transform.position = new Vector3(position.x, position.y - 3.0f, position.z);
	}
}
