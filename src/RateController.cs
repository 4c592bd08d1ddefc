/*
 * Each frame it polls the shared message box for a rating prompt's two buttons. RateButton opens
 * the store page, and NotNowButton dismisses the prompt. Both play a click and show the loading
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateController : MonoBehaviour {

	void Update () {
	    if(Game.MessageBox.IsButtonClicked("RateButton"))
        {
            Rate();
        }

        if (Game.MessageBox.IsButtonClicked("NotNowButton"))
        {
            NotNow();
        }
    }

    private void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Tellador.BilliardsOnline");


        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        Game.MenuController.Loading.SetActive(true);
    }

    private void NotNow()
    {
        // Only NotNow hides the box; Rate leaves it open while the store page opens.
        Game.MessageBox.Hide();
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        Game.MenuController.Loading.SetActive(true);
    }
}
