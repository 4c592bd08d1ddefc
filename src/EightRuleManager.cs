/*
 * Applies eight-ball rules to one two-player game. The caller reports each shot in order.
 * RegisterShootStarted clears the per-shot record, RegisterWhiteBallHitOtherBall and
 * RegisterBallInHole fill it while the balls move, and RegisterShootFinnished judges it. That
 * judgement raises foul or game-finished events, assigns groups and decides who plays next.
 * PottedBalls keeps running Half and Full totals for the whole game, while ballsInPockets and
 * firstBallHitted hold only the current shot. The table moves from BeforeBreakingShoot to
 * OpenTable after the break, then to ClosedTable once a group is claimed.
 */
using System.Collections.Generic;
using PlayerManagment;

public class EightRuleManager : RuleManager
{
    private bool isFoul;   
    /// <summary>
    /// True when the current player keeps the table; RegisterShootFinnished recomputes it on every
    /// shot.
    /// </summary>
    private bool chanceForNextShoot;
    /// <summary>
    /// Set once the black is pocketed, whoever wins.
    /// </summary>
    public bool IsGameFinnished=false;

    public EightRuleManager(Player firstPlayer, Player secondPlayer)
    {
        // players
        PottedBalls=new Dictionary<string, int>();
        // Only the Half and Full keys exist. A player's group count is read only once the table is
        // closed and both players hold one of these types.
        PottedBalls[BillardBallType.Half.ToString()] = 0;
        PottedBalls[BillardBallType.Full.ToString()] = 0;
        ballsInPockets=new List<BillardBallType>();

        FirstPlayer = firstPlayer;
        SecondPlayer = secondPlayer;
        StartingPlayer = FirstPlayer; // Player who will be playing
        CurrentPlayerPlaying = StartingPlayer; // Player who will be playing
        TableState = TableState.BeforeBreakingShoot;
        isFoul = false;
    }

    public override bool IsShotAllowed(BillardBallType BillardBallType)
    {
        // Before groups are set, any ball may be struck first.
        if (TableState == TableState.OpenTable || TableState == TableState.BeforeBreakingShoot)
        {
            return true;
        }
        else
        {
            if (TableState == TableState.ClosedTable)
            {
                if (CurrentPlayerPlaying.BillarBallType == BillardBallType)
                {
                    return true;
                }
                else
                {
                    // The black becomes a legal target only after all 7 balls of the current
                    // player's group are down; with a count of 6, hitting it first is still not
                    // allowed.
                    if (IfBlackBallRemains() && BillardBallType == BillardBallType.Black)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reads the running count rather than the table, so balls of this group potted by either
    /// player are included.
    /// </summary>
    private bool IfBlackBallRemains()
    {
        return ((PottedBalls[CurrentPlayerPlaying.BillarBallType.ToString()] == 7));
    }

    public Player GetOpponent(Player player)
    {
        // Any player other than FirstPlayer, including one not in this game, maps to FirstPlayer.
        if (FirstPlayer == player)
        {
            return SecondPlayer;
        }
        else
        {
            return FirstPlayer;
        }
    }

    /// <summary>
    /// Must run before each shot; without it, the previous shot's first contact and pockets would
    /// be judged again.
    /// </summary>
    public override void RegisterShootStarted()
    {
        firstBallHitted = BillardBallType.Undefined;
        ballsInPockets.Clear();
    }

    public override void RegisterWhiteBallHitOtherBall(BillardBallType hitBall)
    {
        // Only the first contact is kept; later collisions in the same shot are ignored.
        if (firstBallHitted == BillardBallType.Undefined)
        {
            firstBallHitted = hitBall;
        }
    }

    public override void RegisterBallInHole(BillardBallType ballType, HoleType holeType)
    {
        // White and black are not counted as group balls, but every pocketed ball, white and black
        // included, is recorded for this shot in pocketing order.
        if (ballType == BillardBallType.Half || ballType == BillardBallType.Full)
        {
            PottedBalls[ballType.ToString()] += 1;
        }
        ballsInPockets.Add(ballType);
    }

    public override void RegisterShootFinnished()
    {
        var foulType = CheckForFouls();
        //if so invoke foul in game controler
        if (foulType != FoulType.NoFoul)
        {
            // Fired before the turn or table state changes below.
            FireFoulMadeEvent(foulType);
            chanceForNextShoot = false;
            if(foulType==FoulType.WhiteBallHitNothing)
            {
                // A shot that touches and pockets nothing ends the judging here: the turn passes
                // and the table state is left as it was, so such a miss on the break leaves the
                // table still waiting for a break.
                CurrentPlayerPlaying = GetOpponent(CurrentPlayerPlaying);
                return;
            }
        }
        foreach (var ball in ballsInPockets)
        {
            if (ball == BillardBallType.Black)
            {
                    // The group count already includes balls potted on this shot, so potting the
                    // last group ball and the black in one shot (count 6 becomes 7) still wins for
                    // the current player.
                    IsGameFinnished = true;
                if (TableState ==TableState.ClosedTable && (PottedBalls[CurrentPlayerPlaying.BillarBallType.ToString()] ==7))
                {
                    Winner = CurrentPlayerPlaying;
                    FireGameFinnishedEvent();
                }
                else
                {
                    // Pocketing the black on an open table, or before the group is complete, hands
                    // the game to the opponent.
                    Winner = GetOpponent(CurrentPlayerPlaying);
                    FireGameFinnishedEvent();
                }
            }
            else
            {
                if (TableState == TableState.ClosedTable && foulType == FoulType.NoFoul)
                {
                    // Each non-black ball overwrites the decision, so the last one pocketed
                    // counts: own ball then opponent's ball gives up the turn.
                    if (ball != CurrentPlayerPlaying.BillarBallType)
                    {
                        chanceForNextShoot = false;

                    }
                    else
                    {
                        chanceForNextShoot = true;
                    }

                }
            }
        }

        if (TableState == TableState.OpenTable)
        {
            // The first pocketed ball on an open table claims the groups, and a white pocketed
            // first claims nothing. The break state only becomes OpenTable at the end of this
            // method, so balls pocketed on the break never assign groups.
            if (ballsInPockets.Count > 0 && ballsInPockets[0] != BillardBallType.White)
            {
                CurrentPlayerPlaying.BillarBallType = ballsInPockets[0];
                GetOpponent(CurrentPlayerPlaying).BillarBallType = ballsInPockets[0].GetOppositeBallType();
                chanceForNextShoot = true;
                TableState = TableState.ClosedTable;
            }
            else
            {
                chanceForNextShoot = false;
            }
        }

        // A shot that pockets nothing loses the turn; any pocket on the break keeps it.
        if (ballsInPockets.Count == 0)
        {
            chanceForNextShoot = false;
        }
        else
        {
            if (TableState == TableState.BeforeBreakingShoot)
            {
                chanceForNextShoot = true;
            }
        }
        if (chanceForNextShoot == false)
        {
            CurrentPlayerPlaying = GetOpponent(CurrentPlayerPlaying);
        }
        else
        {
            // A foul clears the chance earlier, but the open-table and break branches can set it
            // back to true, so this check still passes the turn after a foul.
            if (foulType != FoulType.NoFoul)
            {
                CurrentPlayerPlaying = GetOpponent(CurrentPlayerPlaying);
            }
            else
            {
                //KeepPlaying
            }
        }

        // The first judged shot ends the break, unless it was the no-contact miss that returned
        // early.
        if (TableState == TableState.BeforeBreakingShoot)
        {
            TableState = TableState.OpenTable;
        }

    }

    /// <summary>
    /// Checks run in this order: no contact with nothing pocketed, then a pocketed white, then a
    /// wrong first contact on a closed table; the first match is returned. On a closed table a shot
    /// with no contact that pockets other balls is reported as an opponent-ball foul, since
    /// Undefined is not an allowed first contact.
    /// </summary>
    private FoulType CheckForFouls()
    {
        if (firstBallHitted == BillardBallType.Undefined)
        {
            if (ballsInPockets.Count > 0)
            {
                foreach (var ball in ballsInPockets)
                {
                    if (ball == BillardBallType.White)
                    {
                        return FoulType.WhiteBallDocked;
                    }
                }
            }
            else
            {
                return FoulType.WhiteBallHitNothing;
            }
        }

        if (ballsInPockets.Count > 0)
        {
            foreach (var ball in ballsInPockets)
            {
                if (ball == BillardBallType.White)
                {
                    return FoulType.WhiteBallDocked;
                }
            }
        }
        // On a closed table, the first ball hit must be a legal target: the player's group, or the
        // black once the group is down.
        if (TableState == TableState.ClosedTable && !IsShotAllowed(firstBallHitted))
        {
            return FoulType.WhiteBallHitOpponentBallType;
        }
        return FoulType.NoFoul;
    }
}
