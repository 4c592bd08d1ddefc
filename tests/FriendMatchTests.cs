/*
 * Plays two players on one device through host commands and checks what the table shows: aiming, a
 * pot that keeps the turn, a ball set change, a white-ball foul, and when the white ball may be
 * placed by hand.
 */
using UnityEngine;
using Xunit;

public class FriendMatchTests : HostScene
{
    [Fact]
    public void ShotPocketTurnAndFoulShowOnTheTable()
    {
        Run("click Play", "click VS_FRIEND", "wait 0.1");
        var game = Game.GameController;
        Assert.Equal("player1", game.fistPlayerTurnInfoLabel.PlayerName);

        // Dragging down from the table turns the stick to aim up, and the stroke sends the white
        // ball upward.
        Run("press OnTableCollider", "move 0 -1", "release");
        Assert.True(game.Stick.ShootDirection.y > 0.3f);
        Shoot();
        Assert.True(game.WhiteBall.GetComponent<Rigidbody>().velocity.y > 0);
        Run("hit Ball9", "pot Ball9", "wait 4");
        Assert.Equal(14, game.Balls.Count);
        game.LoadBallSet("Set");
        // The blank texture that the Resources stub gives for an unknown path is named after that
        // path.
        Assert.Equal("BallTextures/Set/10", GameObject.Find("Ball10").GetComponent<Renderer>().material.mainTexture.name);
        Assert.True(game.fistPlayerTurnInfoLabel.turnBallRenderer.enabled);

        Shoot();
        Run("hit Ball2", "pot WhiteBall", "wait 4");
        Assert.Equal("Foul: You have potted the white ball.", game.FoulInfoController.foulText.text);
        Assert.Equal(game.StartPosition, game.WhiteBall.transform.position);
        Assert.True(game.secondPlayerTurnInfoLabel.turnBallRenderer.enabled);
        Assert.False(game.fistPlayerTurnInfoLabel.turnBallRenderer.enabled);
    }

    [Fact]
    public void StickSlidOffShootsOnceAndOnlyAFoulGivesTheBallInHand()
    {
        Run("click Play", "click VS_FRIEND", "wait 0.1");
        var game = Game.GameController;
        Run("press WhiteBall", "move 0 1", "release");
        Assert.Equal(game.StartPosition, game.WhiteBall.transform.position);

        // The finger leaves the power stick before it is let go: one stroke, a miss, the turn passes.
        Run("press PowerStick", "move -3 0", "release", "wait 4");
        Assert.True(game.secondPlayerTurnInfoLabel.turnBallRenderer.enabled);
        // Only after the miss may the white ball be dragged; it follows the pointer one unit up.
        Run("press WhiteBall", "move 0 1", "release");
        Assert.Equal(game.StartPosition + Vector3.up, game.WhiteBall.transform.position);
    }
}
