using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The opponent's box in an online match: name, points, wins and losses.
    /// </summary>
    public class PlayerInfoWindow : MonoBehaviour
    {
        public TextMesh Name;
        public TextMesh Points;
        public TextMesh Wins;
        public TextMesh Losses;

        public void ShowPlayerInfo()
        {
            // The master client is the first player, so its opponent is the second.
            Name.text = PhotonNetwork.isMasterClient ? Game.NetworkInformation.Player2Name.text : Game.NetworkInformation.Player1Name.text;
            Points.text = Game.NetworkInformation.opponentPoints.ToString();
            Wins.text = Game.NetworkInformation.opponentWins.ToString();
            Losses.text = Game.NetworkInformation.opponentLoses.ToString();
        }
    }
}
