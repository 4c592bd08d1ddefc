/*
 * Fills rows of rank, nick and points from an asynchronous database query. Each refresh subscribes
 * ShowRanks to the matching completion event and starts the query. ShowRanks unsubscribes from
 * both events before writing, so one answer is shown once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GalnoZa.Social
{
    /// <summary>
    /// Rank rows filled from the scores service: the top players, or the players around this one.
    /// </summary>
    public class RankList : MonoBehaviour
    {
        public bool TopPlayers;
        public TextMesh[] Ranks;
        public TextMesh[] Nicks;
        public TextMesh[] Points;

        public void UpdateRanksOnView()
        {
            if (TopPlayers)
            {
                Game.DataBase.OnGetTopRankPlayersFinnished += ShowRanks;
                Game.DataBase.GetTopPlayers();
            }
            else
            {
                Game.DataBase.OnGetPlayerSourandingFinnished += ShowRanks;
                Game.DataBase.GetPlayerRankSouranding(Game.PlayerInformation.PlayerName);
            }
        }

        void ShowRanks(List<PlayerRank> playerRanks)
        {
            Game.DataBase.OnGetTopRankPlayersFinnished -= ShowRanks;
            Game.DataBase.OnGetPlayerSourandingFinnished -= ShowRanks;
            // Rows past the answer are cleared.
            for (int i = 0; i < Nicks.Length; i++)
            {
                // Nicks sets the row count, so Ranks and Points must be at least as long; an
                // answer longer than Nicks is cut off.
                bool filled = i < playerRanks.Count;
                Ranks[i].text = filled ? playerRanks[i].Rank.ToString() : string.Empty;
                Nicks[i].text = filled ? playerRanks[i].Player.Nick : string.Empty;
                Points[i].text = filled ? playerRanks[i].Player.RankingPoints.ToString() : string.Empty;
            }
        }
    }
}
