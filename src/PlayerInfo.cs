using UnityEngine;

/// <summary>
/// Class manages player window informations and interactions
/// </summary>
public class PlayerInfo : MonoBehaviour
{
    /// <summary>
    /// Determines whether PlayerInfo is related to first or second player 
    /// </summary>
    public bool first;

    private void OnMouseDown()
    {
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        if (!PhotonNetwork.connected)
            return;

        // Returns unless first matches isMasterClient, so each peer responds only to the panel of
        // its own role.
        if (first ^ !PhotonNetwork.isMasterClient)
            return;
        // The info box opens only when an opponent is in the room.
        if (PhotonNetwork.room.playerCount > 1)
            Game.MessageBox.ShowMessage(MessageBox.MessageType.PlayerInfo, 0f, false);
    }
}
