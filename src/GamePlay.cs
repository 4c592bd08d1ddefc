/*
 * Base class for each game mode that GameController drives. It holds the rule manager, ball list
 * and player labels. Its hooks do nothing unless overridden, IsShotAllowed must be supplied, and
 * RegisterBallHitOtherBall throws here.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GamePlay : MonoBehaviour
{
    public RuleManager ruleManger;

    public List<GameObject> Balls;

    public GameObject WhiteBall;

    public PlayerTurnInfoLabel player1Info;

    public PlayerTurnInfoLabel player2Info;

    public virtual void RegisterBallInHole(GameObject ball, HoleType holeType)
    {
    }

    public virtual void RegisterBallStarted()
    {
    }

    public virtual void RegisterShootFinnished()
    {
    }

    public abstract bool IsShotAllowed(BillardBallType BillardBallType);

    public virtual void RegisterBallHitOtherBall(BillardBallType ballType)
    {

        throw new System.NotImplementedException("base class Game play can not handle register hit other ball");
    }
}
