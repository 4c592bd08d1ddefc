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
            // The online nick is kept, then the lobby connects under it.
            PlayerPrefs.SetString("OnlineNick", PlayerNameInput.text);
            Game.NetworkInformation.PlayerName = PlayerNameInput.text;
            Game.MessageBox.Hide();
            Game.NetworkInformation.ConnectToMasterServer();
        }
	}
}
