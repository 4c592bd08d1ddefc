/*
 * Drives EightRuleManager directly with the calls one shot makes, with no scene. Shot replays a
 * stroke as start, the first ball the cue ball touched, each pocketed ball and finish. The event
 * handlers keep the last foul and the winner for the asserts, and the first player shoots first.
 */
using Xunit;

public class EightRuleManagerTests
{
    readonly Player first = new Player("first");
    readonly Player second = new Player("second");
    readonly EightRuleManager rules;
    FoulType foul = FoulType.NoFoul;
    Player winner;

    public EightRuleManagerTests()
    {
        rules = new EightRuleManager(first, second);
        rules.OnFoulMade += f => foul = f;
        rules.OnGameFinnished += p => winner = p;
    }

    void Shot(BillardBallType hit, params BillardBallType[] potted)
    {
        rules.RegisterShootStarted();
        // Undefined stands for a stroke that touched no ball, so no hit is registered.
        if (hit != BillardBallType.Undefined) rules.RegisterWhiteBallHitOtherBall(hit);
        foreach (var ball in potted) rules.RegisterBallInHole(ball, HoleType.Corner);
        rules.RegisterShootFinnished();
    }

    /// <summary>
    /// The first player misses, passing the turn. The second pots a full, which closes the table
    /// with the fulls going to the second player, who shoots next.
    /// </summary>
    void CloseTable()
    {
        Shot(BillardBallType.Full);
        Shot(BillardBallType.Full, BillardBallType.Full);
    }

    [Fact]
    public void BreakThatPotsKeepsTheTurnAndOpensTheTable()
    {
        Shot(BillardBallType.Full, BillardBallType.Half);
        Assert.Same(first, rules.CurrentPlayerPlaying);
        Assert.Equal(TableState.OpenTable, rules.TableState);
        Assert.Equal(BillardBallType.Undefined, first.BillarBallType);
    }

    [Fact]
    public void OpenTableGivesTheGroupOfTheFirstPottedBall()
    {
        CloseTable();
        Assert.Equal(TableState.ClosedTable, rules.TableState);
        Assert.Equal(BillardBallType.Full, second.BillarBallType);
        Assert.Equal(BillardBallType.Half, first.BillarBallType);
        Assert.Same(second, rules.CurrentPlayerPlaying);
    }

    [Fact]
    public void FoulsPassTheTurn()
    {
        Shot(BillardBallType.Undefined);
        Assert.Equal(FoulType.WhiteBallHitNothing, foul);
        Assert.Same(second, rules.CurrentPlayerPlaying);

        // A pocketed full does not keep the turn when the white ball goes down with it.
        Shot(BillardBallType.Full, BillardBallType.Full, BillardBallType.White);
        Assert.Equal(FoulType.WhiteBallDocked, foul);
        Assert.Same(first, rules.CurrentPlayerPlaying);

        Shot(BillardBallType.Full);
        // The groups are decided by this half pot, so the first player ends with the fulls.
        Shot(BillardBallType.Half, BillardBallType.Half);
        Assert.Equal(BillardBallType.Full, first.BillarBallType);
        // The second player, on halves, touches a full first.
        Shot(BillardBallType.Full, BillardBallType.Full);
        Assert.Equal(FoulType.WhiteBallHitOpponentBallType, foul);
        Assert.Same(first, rules.CurrentPlayerPlaying);
    }

    [Fact]
    public void BlackWinsOnlyAfterTheWholeGroup()
    {
        CloseTable();
        // The second player, on fulls, pots the black with the group still up and loses, so the
        // first player wins.
        Shot(BillardBallType.Full, BillardBallType.Black);
        Assert.True(rules.IsGameFinnished);
        Assert.Same(first, winner);

        var rules2 = new EightRuleManager(first, second);
        rules2.OnGameFinnished += p => winner = p;
        // A fresh manager starts on the first player. Setting the closed table, the group and
        // seven potted fulls by hand skips the shots that would lead there.
        rules2.TableState = TableState.ClosedTable;
        first.BillarBallType = BillardBallType.Full;
        rules2.PottedBalls["Full"] = 7;
        rules2.RegisterShootStarted();
        rules2.RegisterWhiteBallHitOtherBall(BillardBallType.Full);
        rules2.RegisterBallInHole(BillardBallType.Black, HoleType.Corner);
        rules2.RegisterShootFinnished();
        Assert.Same(first, winner);

        // With the group down, the black is the legal first ball.
        var rules3 = new EightRuleManager(first, second);
        rules3.OnFoulMade += f => foul = f;
        rules3.TableState = TableState.ClosedTable;
        rules3.PottedBalls["Full"] = 7;
        rules3.RegisterShootStarted();
        rules3.RegisterWhiteBallHitOtherBall(BillardBallType.Black);
        rules3.RegisterShootFinnished();
        Assert.Equal(FoulType.NoFoul, foul);
    }

    [Fact]
    public void ShotIsAllowedByTableState()
    {
        // On the break any ball is allowed, the black included.
        Assert.True(rules.IsShotAllowed(BillardBallType.Black));
        Shot(BillardBallType.Full);
        Assert.True(rules.IsShotAllowed(BillardBallType.Half));
        Shot(BillardBallType.Full, BillardBallType.Full);
        Assert.True(rules.IsShotAllowed(BillardBallType.Full));
        Assert.False(rules.IsShotAllowed(BillardBallType.Half));
        Assert.False(rules.IsShotAllowed(BillardBallType.Black));
        // Counting seven fulls down opens the black to the second player, who holds the fulls and
        // is to shoot.
        rules.PottedBalls["Full"] = 7;
        Assert.True(rules.IsShotAllowed(BillardBallType.Black));
    }
}
