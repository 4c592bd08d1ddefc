/*
 * Plays against the computer through host commands. The setup pots on the break, which keeps the
 * turn, then pots Ball9, so the first player holds the halves. One test checks the computer's aim;
 * the other checks a win's rewards and the window shown on closing.
 */
using UnityEngine;
using Xunit;

public class ComputerMatchTests : HostScene
{
    GameController game;

    void CloseTableWithPlayerOnHalf()
    {
        Run("click Play", "click VS_AI", "wait 0.1");
        game = Game.GameController;
        Shoot();
        Run("hit Ball1", "pot Ball2", "wait 4");
        Shoot();
        Run("hit Ball9", "pot Ball9", "wait 4");
        Assert.Equal(BillardBallType.Half, game.gamePlay.ruleManger.FirstPlayer.BillarBallType);
    }

    [Fact]
    public void ComputerTakesItsTurnAndShootsAtALegalBall()
    {
        CloseTableWithPlayerOnHalf();
        Shoot();
        Run("hit Ball10");
        var rules = game.gamePlay.ruleManger;
        // A miss passes the turn; frames run until the computer plays, capped at 500.
        for (int i = 0; i < 500 && rules.CurrentPlayerPlaying.Nick != "Computer"; i++) Engine.Frame();
        var computer = (GamePlayVersusAIMaths)game.gamePlay;
        Assert.Equal(BillardBallType.Full, computer.ComputerTarget.GetComponent<BallController>().BillardBallType);
        // Taken before the computer's stroke moves the white ball.
        var toTarget = computer.ComputerTarget.transform.position - game.WhiteBall.transform.position;

        // Mouse aiming is refused on the computer's turn.
        Run("press OnTableCollider");
        Assert.False(game.Stick.rotating);
        Run("release");

        var body = game.WhiteBall.GetComponent<Rigidbody>();
        // The first frame with a moving white ball is the computer's stroke, and its direction
        // must lie within 10 degrees of the target.
        for (int i = 0; i < 500 && body.velocity == Vector3.zero; i++) Engine.Frame();
        Assert.True(Vector3.Angle(body.velocity, toTarget) < 10);
    }

    [Fact]
    public void WinningAddsTheWinAndCoinsAndClosingShowsRate()
    {
        CloseTableWithPlayerOnHalf();
        // Counting seven halves as potted makes the black the first player's legal ball.
        game.gamePlay.ruleManger.PottedBalls["Half"] = 7;
        Shoot();
        Run("hit Ball8", "pot Ball8", "wait 4");
        Assert.Equal(MessageBox.MessageType.MatchWon, Game.MessageBox.CurrentWindow);
        Assert.Equal(1, Game.PlayerInformation.PlayerWins);
        Assert.Equal(350, Game.PlayerInformation.PlayerCoins);
        Run("click Close", "wait 0.5");
        Assert.True(Game.MessageBox.Rate.activeSelf);
        Assert.True(Game.MessageBox.Shown);
    }
}
