using GalnoZa.Social;
using UnityEngine;

/// <summary>
/// The side menu: its button opens and closes it, and its buttons open the Profile, Store, Ranks and
/// Chat windows.
/// </summary>
public class DropMenuController : MonoBehaviour
{
    public RankList[] RankLists;

    private Ray _ray;
    private RaycastHit _hit;

    void Update()
    {
        if (!Input.GetButtonDown("Fire1"))
            return;
        _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (!Physics.Raycast(_ray, out _hit))
            return;

        switch (_hit.transform.name)
        {
            case "DropMenuButton":
                Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
                if (Game.WindowController.menuActive)
                    Hide(true);
                else
                    Show();
                break;
            case "ProfileButton":
                Game.PlayerInformation.UpdateProfile();
                OpenWindow(WindowsController.WindowType.Profile);
                break;
            case "StoreButton":
                OpenWindow(WindowsController.WindowType.Store);
                break;
            case "RanksButton":
                // Rankings need a registered player.
                if (!Game.PlayerInformation.IsPlayerRegistered)
                {
                    Game.MessageBox.ShowMessage(MessageBox.MessageType.NeedToRegisterRanks);
                    return;
                }
                foreach (var rankList in RankLists)
                    rankList.UpdateRanksOnView();
                OpenWindow(WindowsController.WindowType.Ranks);
                break;
            case "ChatButton":
                OpenWindow(WindowsController.WindowType.Chat);
                break;
        }
    }

    private void OpenWindow(WindowsController.WindowType windowType)
    {
        // The window shown before fades out, so only the new one stays in the frame.
        if (Game.WindowsController.currentWindow != null)
            Game.WindowsController.currentWindow.GetComponent<FadeEffectScript>().Hide();
        Game.WindowsController.ShowWindow(windowType);
    }

    public void Show()
    {
        Game.WindowController.ShowMenu();
    }

    /// <summary>
    /// Closing the menu closes its open window too; without hideWindow an open window keeps the menu
    /// open.
    /// </summary>
    public void Hide(bool hideWindow)
    {
        if (hideWindow || !Game.WindowController.windowActive)
            Game.WindowController.HideMenu();
    }
}
