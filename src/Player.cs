using UnityEngine;

/// <summary>
/// Class represents player
/// </summary>
public class Player
{
    #region Creators

    /// <summary>
    /// Initializes new instance of player
    /// </summary>
    /// <param name="nick"></param>
    public Player(string nick)
    {
        // Ball type stays Undefined until the rules assign a group to the player.
        BillarBallType = BillardBallType.Undefined;
        Nick = nick;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Represents player's nick
    /// </summary>
    public string Nick { get; set; }

    /// <summary>
    /// Stores information about player's ball type
    /// </summary>
    public BillardBallType BillarBallType { get; set; }

    /// <summary>
    /// Represents player's score
    /// </summary>
    public int Score { get; set; }

    #endregion
}
