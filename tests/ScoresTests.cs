/*
 * Runs the game against a local HTTP scores server that is created for each test, and checks
 * profile values, registration, login and the rank lists. The constructor sets http_proxy to that
 * server's address, and Dispose stops the server. Registering and reading dialog errors go through
 * two helpers.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Xunit;

/// <summary>Profile, registration, login and rankings, with the scores service's stand-in on a free port.</summary>
public class ScoresTests : HostScene
{
    readonly WebApplication server;

    public ScoresTests()
    {
        // Binding to port 0 lets the system pick a free port. The listener is stopped at once so
        // that the server can bind the same number.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        server = ScoresServer.Create(port);
        server.StartAsync().Wait();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    public override void Dispose()
    {
        server.StopAsync().Wait();
        base.Dispose();
    }

    /// <summary>
    /// Reads the text of the TextMesh on the named object, which is where the dialogs show their
    /// error.
    /// </summary>
    string Error(string name) { return UnityEngine.GameObject.Find(name).GetComponent<UnityEngine.TextMesh>().text; }

    void Register(string nick, string email)
    {
        Run("click RegisterMenu", "click RegisterButton", "wait 0.1", "type NickInput " + nick, "type EmailInput " + email, "click RegisterNewUser", "wait 1.5");
    }

    [Fact]
    public void ProfileStartsWithPlayer1And100CoinsAndShowsAWin()
    {
        Run("click DropMenuButton", "wait 0.5", "click ProfileButton", "wait 0.5");
        var profile = Game.PlayerInformation.ProfileWindow;
        Assert.Equal("player1", profile.playerName.text);
        Assert.Equal("100", profile.coins.text);
        Game.PlayerInformation.RegisterPlayerWon();
        Assert.Equal("1", profile.wins.text);
        // A win takes coins from 100 to 350, so it is worth 250 coins, and it sets wins to 1.
        Assert.Equal("350", profile.coins.text);
    }

    [Fact]
    public void RegisterKeepsTheCodeAndRefusesBadInput()
    {
        Register("bob", "bob-at-mail");
        Assert.Equal("Email you entered is invalid.", Error("RegisterError"));
        var console = Console.Out;
        var log = new System.IO.StringWriter();
        // Standard output is captured only around the second attempt, and is restored before the
        // asserts, so the test can check that the registration is logged as nick <email>.
        Console.SetOut(log);
        Run("type EmailInput bob@mail.com", "click RegisterNewUser", "wait 1.5");
        Console.SetOut(console);
        Assert.Contains("bob <bob@mail.com>", log.ToString());
        Assert.True(Game.PlayerInformation.IsPlayerRegistered);
        Assert.Equal("bob", Game.PlayerInformation.PlayerName);
        Assert.False(Game.MessageBox.Shown);

        // The form still holds bob, so registering again hits the taken nick.
        Run("click RegisterButton", "wait 0.1", "click RegisterNewUser", "wait 1.5");
        Assert.Equal("nick Taken!!!", Error("RegisterError"));
        // With the server stopped, a new nick fails with the connection message instead.
        server.StopAsync().Wait();
        Run("type NickInput ann", "click RegisterNewUser", "wait 1.5");
        Assert.Equal("connection problem", Error("RegisterError"));
    }

    [Fact]
    public void LoginWithTheCodeCountsAsRegistered()
    {
        Register("bob", "bob@mail.com");
        // The saved code is compared with its surrounding double quotes removed.
        var code = Game.PlayerInformation.PlayerRegistrationCode.Trim('"');
        // Another device: settings of its own.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs + ".other");
        UnityEngine.Engine.Start("Menu");
        Run("click RegisterMenu", "click LoginButton", "wait 0.1", "type LoginNick bob", "type LoginCode wrong", "click Login", "wait 1.5");
        Assert.Equal("invalid credentials", Error("LoginError"));
        Assert.False(Game.PlayerInformation.IsPlayerRegistered);
        Run("type LoginCode " + code, "click Login", "wait 1.5");
        Assert.True(Game.PlayerInformation.IsPlayerRegistered);
        Assert.Equal("bob", Game.PlayerInformation.PlayerName);

        // The Login dialog's answers are done with: a new registration keeps its own code.
        Register("cid", "cid@mail.com");
        Assert.Equal("cid", Game.PlayerInformation.PlayerName);
        Assert.NotEqual(code, Game.PlayerInformation.PlayerRegistrationCode.Trim('"'));
    }

    [Fact]
    public void RanksShowTheServiceOrderOrAskToRegister()
    {
        Run("click DropMenuButton", "wait 0.5", "click RanksButton", "wait 0.1");
        Assert.Equal(MessageBox.MessageType.NeedToRegisterRanks, Game.MessageBox.CurrentWindow);
        Run("click Close", "wait 0.5");
        foreach (var nick in new[] { "ann", "bob", "cid" })
        {
            Register(nick, nick + "@mail.com");
            Run("click Back", "wait 0.3");
        }
        // The win is registered for cid, the last nick registered. That puts cid first with 80
        // points, ahead of the other two at 0.
        Game.PlayerInformation.RegisterPlayerWon();
        Run("wait 1.5", "click RanksButton", "wait 2");
        var top = Game.DropMenuController.RankLists[0];
        Assert.Equal(new[] { "cid", "ann", "bob" }, top.Nicks.Take(3).Select(n => n.text));
        Assert.Equal(new[] { "80", "0", "0" }, top.Points.Take(3).Select(n => n.text));
        Assert.Equal("1", Game.DropMenuController.RankLists[1].Ranks[0].text);
    }
}
