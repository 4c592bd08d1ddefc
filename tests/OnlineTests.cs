/*
 * Plays online matches against a scripted peer. Each test starts from the menu with alice
 * registered, enters a room, feeds the peer's remote calls and checks the calls sent, the
 * master-client role, the dialogs and the saved wins and coins. HostARoomWithBob is the shared
 * setup: alice hosts, bob joins, and the match info is shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests : HostScene
{
    /// <summary>
    /// The settings are written before the Menu scene starts, so the scene starts with a registered
    /// player called alice.
    /// </summary>
    public OnlineTests()
    {
        PlayerPrefs.SetString("playerRegistrationCode", "code");
        PlayerPrefs.SetString("OnlineNick", "alice");
        Engine.Start("Menu");
        Engine.Frame();
    }

    void HostARoomWithBob()
    {
        Run("click PlayOnline", "wait 2.5");
        Assert.Equal("GAME", Application.loadedLevelName);
        Assert.True(PhotonNetwork.isMasterClient);
        Assert.True(Game.MessageBox.WaitingForPlayer.activeSelf);
        // bob's join and remote calls supply the two names, his 160 points and the match info that
        // the tests then read from the StartNewGame box.
        Run("peer join bob", "peer rpc Online UpdatePlayerNames alice bob", "peer rpc NetworkInformation SendPlayerPoints 160",
            "peer rpc NetworkInformation DisplayMatchInfoRPC", "wait 0.2");
    }

    [Fact]
    public void MatchGoesByRpcAndMastershipPassesToTheShooter()
    {
        HostARoomWithBob();
        var match = Game.MessageBox.StartNewGame.GetComponent<MatchInfo>();
        Assert.Equal("bob", match.Player2Name.text);
        Assert.Equal("160", match.Player2Points.text);
        // The recorded outgoing call shows that alice's own points are sent as zero.
        Assert.Contains("NetworkInformation.SendPlayerPoints(0)", PhotonCloud.Sent);

        Run("click Close", "wait 0.5", "click ExitRoomButton", "click Close", "wait 0.5");
        // After alice's shot ends, the finished-shot call must be sent, she must lose the
        // master-client role and the stick must stop rotating.
        Shoot();
        Run("hit Ball9", "wait 4");
        Assert.Contains("Online.RegisterShootFinnishedRPC()", PhotonCloud.Sent);
        Assert.False(PhotonNetwork.isMasterClient);
        Assert.False(Game.GameController.Stick.CanRotate);

        // bob's turn ends with Ball8 reported in a hole, after which alice is shown as the winner.
        Run("peer rpc Online RegisterBallStartedRPC", "peer rpc Online RegisterBallHitOtherBallRPC 4",
            "peer rpc Online RegisterBallInHoleRPC 2 0 Ball8", "peer rpc Online RegisterShootFinnishedRPC", "wait 0.5");
        Assert.True(Game.MessageBox.MatchWonOnline.activeSelf);
        Assert.False(Game.MessageBox.ExitRoom.activeSelf);
        Assert.Equal("alice", Game.MessageBox.WinnerOnline.text);
        Assert.Equal(1, Game.PlayerInformation.PlayerWins);
        Run("peer leave", "wait 0.5");
        // bob leaving after the match is decided must not add a second win.
        Assert.Equal(1, Game.PlayerInformation.PlayerWins);
    }

    [Fact]
    public void SameNickRenamesOnlyTheJoiningPlayerAndEachShotRestartsTheCountdown()
    {
        Run("click PlayOnline", "wait 2.5", "peer join alice", "peer rpc Online UpdatePlayerNames alice alice");
        Assert.Equal("alice", Game.NetworkInformation.PlayerName);
        Assert.Equal("alice1", Game.GameController.gamePlay.ruleManger.SecondPlayer.Nick);

        // Two turns end within the countdown's two-second step: only the last countdown runs.
        Run("peer rpc Online RegisterBallStartedRPC", "peer rpc Online RegisterShootFinnishedRPC", "wait 1",
            "peer rpc Online RegisterBallStartedRPC", "peer rpc Online RegisterShootFinnishedRPC", "wait 3.5");
        // The clock is read 3.5 s after the second turn ended and 4.5 s after the first.
        Assert.Equal("29s", ((GamePlayOnline)Game.GameController.gamePlay).Time.text);
    }

    [Fact]
    public void OpponentLeavingGivesTheWinAndCoins()
    {
        HostARoomWithBob();
        Run("peer leave", "wait 0.5");
        Assert.True(Game.MessageBox.OpponentLeft.activeSelf);
        Assert.Equal(1, Game.PlayerInformation.PlayerWins);
        // The opponent leaving counts as a win for alice and credits coins, with 600 expected in
        // total.
        Assert.Equal(600, Game.PlayerInformation.PlayerCoins);
        Run("click Menu", "wait 0.1");
        Assert.Equal("Menu", Application.loadedLevelName);
        // Going back to the menu also ends the Photon connection.
        Assert.False(PhotonNetwork.connected);
    }

    [Fact]
    public void LobbyListsRoomsWithFlagsAndPlayJoins()
    {
        PhotonNetwork.ConnectToMaster("", 0, "", "");
        var flags = new ExitGames.Client.Photon.Hashtable();
        flags["PLAYER1_NAME"] = "bob";
        flags["RANKING_GAME"] = "True";
        PhotonCloud.OpenRoom("bobs", "bob", flags);
        // More rooms than the list's five rows.
        for (int i = 2; i <= 6; i++) PhotonCloud.OpenRoom("room" + i, "carol", flags);
        Run("click PlayOnline", "wait 1.5");
        var row = GameObject.Find("Server1").GetComponent<Server>();
        Assert.Equal("1  bobs", row.Name.text);
        // The RANKING_GAME flag shows the ranking icon at 0.8 alpha while the coins icon stays
        // dimmed at 0.2.
        Assert.Equal(0.8f, row.rankingGame.color.a);
        Assert.Equal(0.2f, row.coinsGame.color.a);
        Run("click Server1/Play", "wait 0.1");
        Assert.Equal("GAME", Application.loadedLevelName);
        Assert.Equal("bobs", PhotonNetwork.room.name);
        // Joining bob's room leaves the master-client role with bob.
        Assert.False(PhotonNetwork.isMasterClient);

        PhotonNetwork.LeaveRoom();
        Game.NetworkInformation.CreateRoom("mine", true, false, true);
        Run("wait 1.1");
        // CreateRoom called with true, false, true gives a password-protected room that is not a
        // ranking game.
        Assert.Equal("True", PhotonNetwork.room.customProperties["PASSWORD_PROTECTED"]);
        Assert.Equal("False", PhotonNetwork.room.customProperties["RANKING_GAME"]);
    }

    [Fact]
    public void ChatLineReachesAllAndCountsUnread()
    {
        HostARoomWithBob();
        Run("click Close", "wait 0.5", "click DropMenuButton", "wait 0.5", "click ChatButton", "wait 0.5", "type ChatInput hello", "key return");
        var chat = Game.WindowsController.Chat.GetComponent<Chat>();
        Assert.Equal("alice: hello", chat.messages.Last());
        // The line shows locally with the sender's nick, but the remote call carries only the
        // text.
        Assert.Contains("ChatWindow.SendMessage(hello)", PhotonCloud.Sent);

        Run("click DropMenuButton", "wait 1", "peer rpc ChatWindow SendMessage hi", "wait 0.5");
        Assert.Equal("bob: hi", chat.messages.Last());
        Assert.True(Game.WindowController.menuActive);
        // The single incoming line from bob sets the unread count to 1.
        Assert.Equal("1", chat.UnwrittenMessages.GetComponent<TextMesh>().text);
    }
}
