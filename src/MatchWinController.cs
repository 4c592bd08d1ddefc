/*
 * Each frame it polls the shared message box for Menu and PlayAgain clicks. Menu leaves Photon if
 * connected and loads Menu, while PlayAgain shows the loading overlay and reloads GAME.
 */
using UnityEngine;

public class MatchWinController : MonoBehaviour {
    /// <summary>
    /// A public serialized field that this class never reads or writes.
    /// </summary>
    public TextMesh Winner;

    void Update () {
	    if(Game.MessageBox.IsButtonClicked("Menu"))
        {
            LoadMenu();
        }

        if (Game.MessageBox.IsButtonClicked("PlayAgain"))
        {
            PlayAgain();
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

    private void PlayAgain()
    {
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        Game.MenuController.Loading.SetActive(true);

        Application.LoadLevel("GAME");
    }
}
