/*
 * Each frame it polls the shared message box for two buttons. Menu disconnects from Photon when
 * connected and loads the Menu scene. PlayAgainOnline shows the loading overlay, reloads GAME and
 * starts a new online match search.
 */
using UnityEngine;

public class MatchWinOnlineController : MonoBehaviour {

    void Update () {
        if (Game.MessageBox.IsButtonClicked("Menu"))
        {
            LoadMenu();
        }

        if (Game.MessageBox.IsButtonClicked("PlayAgainOnline"))
        {
            PlayAgainOnline();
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

    private void PlayAgainOnline()
    {
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        Game.MenuController.Loading.SetActive(true);
        Application.LoadLevel("GAME");
        // This runs after the GAME load is requested, so the match search starts from the same
        // click that asked for that load.
        Game.NetworkInformation.FindGame();
    }
}
