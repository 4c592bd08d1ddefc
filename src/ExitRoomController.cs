/*
 * Each frame it checks the shared message box for a YesExit click, then plays a click sound and
 * loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitRoomController : MonoBehaviour {

    // Update is called once per frame
    void Update () {
		if(Game.MessageBox.IsButtonClicked("YesExit"))
        {
            ExitRoom();
        }
	}

    private void ExitRoom()
    {
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        // Disconnects from Photon only when a connection exists.
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }
        Application.LoadLevel("Menu");
    }

}
