using UnityEngine;

/// <summary>
/// Loads the networking scene when clicked
/// </summary>
public class GameLoadScirpt : MonoBehaviour {

	/// <summary>
	/// OnMouseDown only fires on objects with a collider. The scene must be in the build list.
	/// </summary>
	void OnMouseDown () {
		Application.LoadLevel ("_networking");
	}
}
