/*
 * Copies both player names from the network data, the local player's points and the opponent's
 * points into the match display.
 */
using UnityEngine;

public class MatchInfo : MonoBehaviour
{
    public TextMesh Player1Name;
    public TextMesh Player2Name;
    public TextMesh Player1Points;
    public TextMesh Player2Points;
    public TextMesh MatchCoins;

    public void UpdateMatchInfo()
    {
        Player1Name.text = Game.NetworkInformation.Player1Name.text;
        Player2Name.text = Game.NetworkInformation.Player2Name.text;

        Player1Points.text = Game.PlayerInformation.PlayerPoints.ToString();
        Player2Points.text = Game.NetworkInformation.opponentPoints.ToString();



    }
}
