/*
 * Writes a player's name, wins, losses and coins as text onto four TextMesh labels.
 */
using UnityEngine;

public class ProfileWindowController : MonoBehaviour {
    public TextMesh playerName;
    public TextMesh wins;
    public TextMesh loses;
    public TextMesh coins;

    /// <summary>
    /// Every call overwrites all four labels, so each label field must be assigned before calling.
    /// </summary>
    public void UpdateInfo(string playerName, int wins, int loses, int coins) {
        this.playerName.text = playerName;
        this.wins.text = wins.ToString();
        this.loses.text = loses.ToString();
        this.coins.text = coins.ToString();
    }
}
