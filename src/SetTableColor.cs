using UnityEngine;

/// <summary>
/// This class set's table base color by chosen table type in shop
/// </summary>
public class SetTableColor : MonoBehaviour {

	private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () {
		this.spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();

		// A missing key reads as empty, so the first run saves "Table_blue". The sprite loads from
		// Tables/<name> in a Resources folder.
		if(PlayerPrefs.GetString("TableColor") == string.Empty) {
			PlayerPrefs.SetString("TableColor", "Table_blue");
		}

		//get sprite base on TableColor string
		this.spriteRenderer.sprite = Resources.Load("Tables/" + PlayerPrefs.GetString("TableColor"), typeof(Sprite)) as Sprite; 
	}
}
