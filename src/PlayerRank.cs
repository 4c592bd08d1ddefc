/// <summary>
/// One row of the scores service's rankings.
/// </summary>
public class PlayerRank
{
    public PlayerRank()
    {
        Player = new RankedPlayer();
    }

    public int Rank { get; set; }

    public RankedPlayer Player { get; private set; }

    public class RankedPlayer
    {
        public string Nick { get; set; }
        public int Wins { get; set; }
        public int Looses { get; set; }
        public int RankingPoints { get; set; }
    }
}
