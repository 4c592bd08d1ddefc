/*
 * Handles clicks on the start menu's Play, PlayOnline and RegisterMenu children by raycasting from
 * the main camera on each Fire1 press, then plays the click sound and switches the menu screen.
 */
using UnityEngine;

public class StartMenuController : MonoBehaviour 
{
    private Ray _ray;
    private RaycastHit _hit;

	// Update is called once per frame
	void Update () 
    {
        if (Input.GetButtonDown("Fire1"))
        {
            _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(_ray, out _hit))
            {
                // Requiring this transform as the hit's parent ignores same-named objects
                // elsewhere in the scene.
                if(_hit.transform.name == "Play" && _hit.transform.parent == this.transform)
                {
                    Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
                    Game.MenuController.ChangeScreen(MenuController.MenuScreen.GameMode);
                }
                else if(_hit.transform.name == "PlayOnline" && _hit.transform.parent == this.transform)
                {
                    // Unregistered players get the NeedToRegister message instead, with no click
                    // sound and no screen change; registration means a stored code key exists.
                    if(!Game.PlayerInformation.IsPlayerRegistered)
                    {
                        Game.MessageBox.ShowMessage(MessageBox.MessageType.NeedToRegister);
                        return;
                    }
                    Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
                    Game.MenuController.ChangeScreen(MenuController.MenuScreen.Lobby);
                }
                else if (_hit.transform.name == "RegisterMenu" && _hit.transform.parent == this.transform)
                {
                    Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
                    Game.MenuController.ChangeScreen(MenuController.MenuScreen.RegisterMenu);
                }
            }
        }
	}
}
