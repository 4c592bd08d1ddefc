/*
 * Picks one of the side windows by WindowType, fades it in and has the shared WindowController
 * widen the panel; HideWindow fades out whichever window was last picked and narrows the panel
 * back to menu width. None has its own object and still runs the widening.
 */
using UnityEngine;

public class WindowsController : MonoBehaviour
{
    public enum WindowType { Profile, Store, Ranks, Chat, None }
    public GameObject ProfileWindow;
    public GameObject StoreWindow;
    public GameObject RanksWindow;
    public GameObject Chat;
    public GameObject None;
    public WindowType windowType; 
    public GameObject currentWindow;

    public void ShowWindow(WindowType newWindow)
    {
        windowType = newWindow;
        switch (newWindow)
        {
            case WindowType.Profile:
                currentWindow = ProfileWindow;
                break;
            case WindowType.Store:
                currentWindow = StoreWindow;
                break;
            case WindowType.Ranks:
                currentWindow = RanksWindow;
                break;
            case WindowType.Chat:
                currentWindow = Chat;
                break;
            case WindowType.None:
                currentWindow = None;
                break;
        }

        // The previously selected window is not faded out here; only HideWindow fades one out.
        currentWindow.GetComponent<FadeEffectScript>().Show();
        Game.WindowController.ShowWindow();
    }

    public void HideWindow()
    {
        currentWindow.GetComponent<FadeEffectScript>().Hide();
        Game.WindowController.HideWindow();
    }
}
