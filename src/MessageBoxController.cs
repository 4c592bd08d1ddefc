/*
 * Sets the text of the Info, Button1 and Button2 child TextMeshes and turns on their renderers.
 * The info flag decides which background child is shown.
 */
using UnityEngine;

public class MessageBoxController : MonoBehaviour {

	private Ray rayMouse;
	private RaycastHit hitMouse;

	void Start () {
	
	}

	public void ShowMessageBox(string msg, string button1, string button2, bool info){
		transform.FindChild ("Info").GetComponent<TextMesh> ().text = msg;
		transform.FindChild ("Button1").GetComponent<TextMesh> ().text = button1;
		transform.FindChild ("Button2").GetComponent<TextMesh> ().text = button2;
		EnableMessageBox (info);
	}

	public void EnableMessageBox(bool info){
		transform.FindChild ("Info").GetComponent<Renderer> ().enabled = true;
		transform.FindChild ("Button1").GetComponent<Renderer> ().enabled = true;
		transform.FindChild ("Button2").GetComponent<Renderer> ().enabled = true;

		// Only one background is enabled here, and the other keeps whatever renderer state it
		// already had.
		if (info) {
			transform.FindChild ("BackGround2").GetComponent<Renderer> ().enabled = true;						
		} else {
			transform.FindChild ("BackGround1").GetComponent<Renderer> ().enabled = true;			
		}

	}
}
