/*
 * Each frame it polls the shared message box for Menu and PlayAgainOnline1 clicks. Menu plays a
 * click, disconnects from Photon when connected and loads the Menu scene.
 */
using UnityEngine;

public class OpponentLeftController : MonoBehaviour {
    public TextMesh MatchWonCoinsOnlineOpponentLeft;

    void Update () {
        if (Game.MessageBox.IsButtonClicked("Menu"))
        {
            LoadMenu();
        }

        if (Game.MessageBox.IsButtonClicked("PlayAgainOnline1"))
        {
            PlayAgainOnline1();
        }

    }

    private void LoadMenu()
    {
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Plays a click and reloads GAME straight away, with no loading overlay and no match search.
    /// </summary>
    private void PlayAgainOnline1()
    {
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        Application.LoadLevel("GAME");
    }

}
