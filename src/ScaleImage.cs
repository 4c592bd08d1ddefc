/*
 * Stretches the sprite so its texture fills the screen, with separate X and Y factors.
 */
using UnityEngine;

/// <summary>
/// Scalye images to devices
/// </summary>
public class ScaleImage : MonoBehaviour {

	private float scaleX;
	private float scaleY;

	void Start () {
		// For a 1920-pixel-wide screen and a 960-pixel texture, scaleX is 2; the float cast avoids
		// integer division.
		this.scaleX = (float)Screen.width / GetComponent<SpriteRenderer>().sprite.texture.width;
		this.scaleY = (float)Screen.height / GetComponent<SpriteRenderer>().sprite.texture.height;
		this.transform.localScale = new Vector3 (this.scaleX, this.scaleY, 1);
	}
}
