using UnityEngine;

/// <summary>
/// Set's player info into scene
/// </summary>
public class PlayerInfoScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows an empty string when no name is saved under "Player1_name".
		gameObject.GetComponent<TextMesh>().text = PlayerPrefs.GetString("Player1_name");
	}
}
