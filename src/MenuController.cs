/*
 * Runs the menu's clicks and screen changes. A click is raycast against 3D colliders, and the
 * button is recognised by the hit object's name together with its parent screen. A button either
 * starts a game, opens a message box or switches screens. A switch fades the current screen out,
 * activates and fades in the next one, swaps the background sprite, and turns the old screen off
 * after a short delay unless it has become current again.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Switches the menu screens, fading the current one out and the new one in with its background, and
/// handles the buttons of the game-mode and register screens, and the table's exit-room button.
/// </summary>
public class MenuController : MonoBehaviour
{
    public enum MenuScreen { Start, GameMode, Lobby, RegisterMenu }

    public GameObject Loading;
    public SpriteRenderer BackGroundImage;
    public GameObject currenScreen;
    public GameObject StartScreen;
    public GameObject GameModeScreen;
    public GameObject LobbyScreen;
    public GameObject RegisterMenuScreen;

    private Ray _ray;
    private RaycastHit _hit;

    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Buttons are matched by their parent, so a hit object with no parent is ignored, and
            // a same-named button on another screen does nothing.
            if (Physics.Raycast(_ray, out _hit) && _hit.transform.parent != null)
            {
                GameObject screen = _hit.transform.parent.gameObject;
                if (_hit.transform.name == "VS_AI" && screen == GameModeScreen)
                {
                    StartGame("VS_AI");
                }
                else if (_hit.transform.name == "VS_FRIEND" && screen == GameModeScreen)
                {
                    StartGame("VS_FRIEND");
                }
                else if (_hit.transform.name == "RegisterButton" && screen == RegisterMenuScreen)
                {
                    Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
                    Game.MessageBox.ShowMessage(MessageBox.MessageType.RegisterNewUser);
                }
                else if (_hit.transform.name == "LoginButton" && screen == RegisterMenuScreen)
                {
                    Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
                    Game.MessageBox.ShowMessage(MessageBox.MessageType.Login);
                }
                else if (_hit.transform.name == "ExitRoomButton" && screen == currenScreen)
                {
                    Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
                    Game.MessageBox.ShowMessage(MessageBox.MessageType.ExitRoom);
                }
                else if (_hit.transform.name == "Back" && screen == currenScreen)
                {
                    Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
                    ChangeScreen(MenuScreen.Start);
                }
            }
        }
    }

    private void StartGame(string gameMode)
    {
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        // The mode is the button's name, kept in PlayerPrefs so it survives the scene load that
        // follows.
        PlayerPrefs.SetString("GameMode", gameMode);
        Loading.SetActive(true);
        Application.LoadLevel("GAME");
    }

    public void ChangeScreen(MenuScreen screen)
    {
        // StartScreen is the default, so MenuScreen.Start and any value missing from the switch
        // both lead to it.
        GameObject next = StartScreen;
        switch (screen)
        {
            case MenuScreen.GameMode:
                next = GameModeScreen;
                break;
            case MenuScreen.Lobby:
                next = LobbyScreen;
                break;
            case MenuScreen.RegisterMenu:
                next = RegisterMenuScreen;
                break;
        }

        // The old screen is faded rather than turned off at once; DeactivateAfterFade turns it off
        // later.
        currenScreen.GetComponent<FadeEffectScript>().Hide();
        StartCoroutine(DeactivateAfterFade(currenScreen));
        next.SetActive(true);
        next.GetComponent<FadeEffectScript>().Load();
        next.GetComponent<FadeEffectScript>().Show();
        // currenScreen is updated before the coroutine checks it, which lets DeactivateAfterFade
        // see whether the player came back to the old screen.
        currenScreen = next;
        // Every screen switched to must carry a BackGroundImage component; only its sharp sprite
        // is used here.
        BackGroundImage.sprite = next.GetComponent<BackGroundImage>().Image;

        if (screen == MenuScreen.Lobby)
        {
            // The online nick is asked for once; WriteYourNameController connects when it is given.
            if (PlayerPrefs.HasKey("OnlineNick"))
            {
                Game.NetworkInformation.ConnectToMasterServer();
            }
            else
            {
                Game.MessageBox.ShowMessage(MessageBox.MessageType.WriteYouName);
            }
        }
    }

    IEnumerator DeactivateAfterFade(GameObject screen)
    {
        yield return new WaitForSeconds(0.2f);
        // If the player switched back within the 0.2 seconds (say GameMode, then Start, then
        // GameMode again), that screen is current again and stays active.
        if (screen != currenScreen)
        {
            screen.SetActive(false);
        }
    }
}
