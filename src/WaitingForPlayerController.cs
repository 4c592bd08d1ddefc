/*
 * Each frame, a Menu click on the shared message box plays a click sound, disconnects from Photon
 * if connected and loads the Menu scene.
 */
using UnityEngine;

public class WaitingForPlayerController : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if(Game.MessageBox.IsButtonClicked("Menu"))
        {
            LoadMenu();
        }
        
    }

    private void LoadMenu()
    {
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        if(PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }
        Application.LoadLevel("Menu");
    }
}
