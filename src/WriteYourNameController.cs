using UnityEngine;
using UnityEngine.UI;

public class WriteYourNameController : MonoBehaviour {
    /// <summary>
    /// PlayerNameInput is assigned from the scene.
    /// </summary>
    public Text PlayerNameInput;

	void Update () {
        if(Game.MessageBox.IsButtonClicked("Play"))
        {
        }
	}
}
