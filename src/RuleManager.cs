using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class that stores basic rules for every game
/// </summary>
public abstract class RuleManager
{   
    #region Delegates and Events

    public delegate void GameFinnishedDelegate(Player player);
    public event GameFinnishedDelegate OnGameFinnished;

    public delegate void FoulHappendDelegate(FoulType foulType);
    public event FoulHappendDelegate OnFoulMade;

    #endregion

    #region Local variables

    /// <summary>
    /// Nothing in RuleManager itself fills this; subclasses own it.
    /// </summary>
    public Dictionary<string, int> PottedBalls;

    /// <summary>
    /// Registers Ball that has been hitted
    /// </summary>
    public BillardBallType firstBallHitted;
    
    /// <summary>
    /// Represents balls that has been put into pockets in a current player's turn
    /// </summary>
    public List<BillardBallType> ballsInPockets;

    /// <summary>
    /// Describes TableState of the game
    /// </summary>
    public TableState TableState;

    #endregion

    #region Properties

    public Player FirstPlayer { get; set; }

    public Player SecondPlayer { get; set; }

    public Player StartingPlayer { get; set; }
    
    /// <summary>
    /// Represents current Player Playing
    /// </summary>
    public Player CurrentPlayerPlaying { get; set; }

    /// <summary>
    /// Returns FirstPlayer for any argument that is not FirstPlayer, including null or a stranger.
    /// </summary>
    public Player GetOpponent(Player player)
    {
        if (FirstPlayer == player)
            return SecondPlayer;
        else
            return FirstPlayer;
    }

    public Player Winner { get; set; }
        
    #endregion

    #region Methods

    /// <summary>
    /// Determines whether specified shot is allowed according to current rules
    /// </summary>
    /// <param name="BillardBallType"></param>
    public abstract bool IsShotAllowed(BillardBallType BillardBallType);

    /// <summary>
    /// Registers shoot started
    /// </summary>
    public abstract void RegisterShootStarted();
    
    /// <summary>
    /// Register Ball has been hit into hole
    /// </summary>
    /// <param name="ballType"></param>
    /// <param name="holeType"></param>
    public abstract void RegisterBallInHole(BillardBallType ballType, HoleType holeType);

    /// <summary>
    /// Registers finnigh of player turn  and updates the score
    /// </summary>
    public abstract void RegisterShootFinnished();
    
    #endregion

    /// <summary>
    /// Invoke when white ball hits other ball
    /// </summary>
    /// <param name="billardBallType"></param>
    public abstract void RegisterWhiteBallHitOtherBall(BillardBallType billardBallType);

    /// <summary>
    /// Raises the event with the current Winner, so Winner must be set first.
    /// </summary>
    public void FireGameFinnishedEvent()
    {
        if (OnGameFinnished != null)
            OnGameFinnished(Winner);
    }

    /// <summary>
    /// Safe to call with no subscribers; the call then does nothing.
    /// </summary>
    public void FireFoulMadeEvent(FoulType foulType)
    {
        if (OnFoulMade != null)
            OnFoulMade(foulType);
    }
}
