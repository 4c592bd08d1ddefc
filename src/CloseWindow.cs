/*
 * On mouse release, plays the click sound and hides the shared message box; closing MatchWon first
 * queues Rate, which slides in after the hide.
 */
using UnityEngine;

public class CloseWindow : MonoBehaviour 
{
    public GameObject Window;

    void OnMouseUp()
    {
        if(Game.MessageBox.CurrentWindow == MessageBox.MessageType.MatchWon)
        {
            Game.MessageBox.ShowMessage(MessageBox.MessageType.Rate);
        }

        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        Game.MessageBox.Hide();
    }
}
