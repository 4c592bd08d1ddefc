/*
 * Runs an eight-ball match between two networked Photon peers, with the master client acting as
 * the authority. Physics events it sees (ball hits, pocketed balls, shot start and shot end) are
 * broadcast as RPCs to all peers. Each peer applies them to its own EightRuleManager, so the rule
 * state stays in step on both sides. When a shot ends and the turn passes to the other player, the
 * master role moves to that player's peer. A countdown coroutine ends a turn that runs out of
 * time, and every RPC handler relies on Start having created ruleManger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Class implements online game between two networked players
/// </summary>
public class GamePlayOnline : GamePlay
{
    /// <summary>
    /// Event to inform that shoot has been made
    /// </summary>
    public delegate void ShootMade();
    public event ShootMade OnShootMade;

    /// <summary>
    /// Hit of raycast
    /// </summary>
    private RaycastHit hit;

    /// <summary>
    /// Text field that displayes user's time remaining
    /// </summary>
    public TextMesh Time;
    
    /// <summary>
    /// Determines wahter time of shoot has been counted
    /// </summary>
    public bool countTime;

    /// <summary>
    /// GameOBJECT object that displayes "shot not allowed" message
    /// </summary>
    public GameObject notAllowed;
    
    /// <summary>
    /// Starting player
    /// </summary>
    private Player firstPlayer;
    
    /// <summary>
    /// Interpretation Opponent
    /// </summary>
    private Player secondPlayer;

    /// <summary>
    /// Builds both players from names stored in PlayerPrefs, then wires the rule events before any
    /// turn can start, so fouls and the game end reach the UI.
    /// </summary>
    void Start()
    {
        firstPlayer = new Player(PlayerPrefs.GetString("FirstPlayerName"));
        secondPlayer = new Player(PlayerPrefs.GetString("SecondPlayerName"));
        ruleManger = new EightRuleManager(firstPlayer, secondPlayer);

        ruleManger.OnFoulMade += Game.GameController.FoulMade;
        ruleManger.OnGameFinnished += ShowGameOverInfo;
        SetPlayerNames();
        Game.NetworkInformation.DisplayMatchInfo();
        Game.GameController.UpdatePlayerInfo(ruleManger.FirstPlayer, ruleManger.SecondPlayer, ruleManger.CurrentPlayerPlaying);
    }

    /// <summary>
    /// Ends the match locally, records a win or a loss for the local account, and clearing
    /// countTime stops a running TimeCounter loop.
    /// </summary>
    void ShowGameOverInfo(Player winner)
    {
        Game.GameController.gameover = true;
        Game.MessageBox.WinnerOnline.text = winner.Nick;
        // The winner is matched by nick, which depends on UpdatePlayerNames having made both nicks
        // distinct.
        if (winner.Nick == Game.NetworkInformation.PlayerName)
        {
            Game.PlayerInformation.RegisterPlayerWon();
        }
        else
        {
            Game.PlayerInformation.RegisterPlayeLost();
        }

        Game.MessageBox.ShowMessage(MessageBox.MessageType.MatchWonOnline);
        countTime = false;
    }

    /// <summary>
    /// Update players nicks
    /// </summary>
    private void SetPlayerNames()
    {
        if (!PhotonNetwork.connected)
            return;

        // The non-master sends the master's name first and its own second, so the master becomes
        // the first player and takes the opening turn. This needs one other player already in the
        // room.
        if (!PhotonNetwork.isMasterClient)
        {
            PhotonView.Get(this).RPC("UpdatePlayerNames", PhotonTargets.All, PhotonNetwork.otherPlayers[0].name, PhotonNetwork.playerName);
        }
        else
        {
            Game.GameController.isMyTurn = true;

        }
        Game.NetworkInformation.UpdatePlayerInfoOnScreen();
    }

    [RPC]
    public void UpdatePlayerNames(string player1name, string player2name)
    {
        // Two equal nicks would make every turn check compare equal, so the second name gets a "1"
        // suffix, and the peer that owns it (the non-master, which sent this) renames its own stored
        // name to match.
        if (player1name == player2name)
        {
            if (!PhotonNetwork.isMasterClient)
            {
                Game.NetworkInformation.PlayerName = player2name + "1"; 
            }
            player2name += "1";
        }
        ruleManger.FirstPlayer.Nick = player1name;
        ruleManger.SecondPlayer.Nick = player2name;
        Game.NetworkInformation.UpdatePlayerInfoOnScreen();
    }

    /// <summary>
    /// Determinas wheter shot with desired ball is allowed
    /// </summary>
    /// <param name="BillardBallType"></param>
    /// <returns></returns>
    public override bool IsShotAllowed(BillardBallType BillardBallType)
    {
        return ruleManger.IsShotAllowed(BillardBallType);
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    private void Update()
    {
        // set Stick availability according to wthether everyball is still
        if (PhotonNetwork.isMasterClient)
            if (Game.NetworkInformation.readyToPlay)
            {
                // Sent every frame while ready, so both peers enable or disable the stick from the
                // master's view of ball motion rather than their own.
                PhotonView.Get(this).RPC("SetStickActive", PhotonTargets.All, Game.GameController.IsEveryBallIsStill());
            }
    }

    [RPC]
    private void SetStickActive(bool active)
    {
        Game.GameController.SetStickActive(active);
    }

    public override void RegisterBallHitOtherBall(BillardBallType ballType)
    {
        // Only the master reports physics events, so a collision seen on both peers is not
        // registered twice.
        if (PhotonNetwork.isMasterClient)
            PhotonView.Get(this).RPC("RegisterBallHitOtherBallRPC", PhotonTargets.All, (int)ballType);
    }

    /// <summary>
    /// Invoked when ball is added to hole collider
    /// </summary>
    /// <param name="ball"></param>
    public override void RegisterBallInHole(GameObject ball, HoleType holeType)
    {
        if(PhotonNetwork.isMasterClient)
            PhotonView.Get(this).RPC("RegisterBallInHoleRPC", PhotonTargets.All, (int)ball.GetComponent<BallController>().BillardBallType, (int)holeType, ball.name);
    }

    /// <summary>
    /// Invoke when player's move is finnished
    /// </summary>
    public override void RegisterShootFinnished()
    {
        if(PhotonNetwork.isMasterClient)
            PhotonView.Get(this).RPC("RegisterShootFinnishedRPC", PhotonTargets.All);
    }

    /// <summary>
    /// Invoke when a shoot is performed
    /// </summary>
    public override void RegisterBallStarted()
    {
        // The sound goes to the other peers, while the shot itself is registered only through the
        // master.
        PhotonView.Get(this).RPC("PlayShootSound", PhotonTargets.Others, 1.0f);
        if( PhotonNetwork.isMasterClient)
            PhotonView.Get(this).RPC("RegisterBallStartedRPC", PhotonTargets.All);
    }

    [RPC]
    public void RegisterBallStartedRPC()
    {
        Game.GameController.ControllsLock.SetActive(true);
        countTime = false;
        // Stops the TimeCounter coroutine so the turn cannot expire while the balls are moving.
        StopAllCoroutines();
        ruleManger.RegisterShootStarted();
    }

    [RPC]
    private void PlayShootSound(float volume)
    {
        Game.GameController.PlayShootSound(volume);
    }
    [RPC]
    private void PlayBallInPocketSound()
    {
        Game.GameController.PlayBallInPocketSound();
    }

    [RPC]
    public void RegisterBallInHoleRPC(int ballType, int holeType, string ballName)
    {
        // Every peer that runs this sends the sound to the others, so with two peers each one
        // plays it once, triggered by the other.
        PhotonView.Get(this).RPC("PlayBallInPocketSound", PhotonTargets.Others);
        GameObject ball = GameObject.Find(ballName);
        ruleManger.RegisterBallInHole((BillardBallType)ballType, (HoleType)holeType);
        // Object balls are removed from Balls and their parent object destroyed. The white ball is
        // kept but frozen, and RegisterShootFinnishedRPC turns its gravity back on.
        if (ball.GetComponent<BallController>().BillardBallType != BillardBallType.White)
        {
            Balls.Remove(ball);
            Destroy(ball.transform.parent.gameObject);
        }
        else
        {
            ball.GetComponent<Rigidbody>().useGravity = false;
            ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
            ball.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }

    [RPC]
    public void RegisterBallHitOtherBallRPC(int ballType)
    {
        ruleManger.RegisterWhiteBallHitOtherBall((BillardBallType)ballType);
    }

    [RPC]
    public void RegisterShootFinnishedRPC()
    {
        // The current player is captured before RegisterShootFinnished, which may change it, so
        // the two can be compared afterwards to detect a turn change.
        string currentPlayerNick = ruleManger.CurrentPlayerPlaying.Nick;
        ruleManger.RegisterShootFinnished();

        player1Info.SetBallType(firstPlayer.BillarBallType);
        player2Info.SetBallType(secondPlayer.BillarBallType);
        if (firstPlayer == ruleManger.CurrentPlayerPlaying)
        {
            player1Info.TurnBallEnable(true);
            player2Info.TurnBallEnable(false);
        }
        else
        {
            player1Info.TurnBallEnable(false);
            player2Info.TurnBallEnable(true);
        }

        WhiteBall.GetComponent<Rigidbody>().useGravity = true;

        if (Game.NetworkInformation.PlayerName == ruleManger.CurrentPlayerPlaying.Nick)
        {
            Game.GameController.LoadCue(Game.PlayerInformation.playerCue);
        }
        else
        {
            Game.GameController.LoadCue(Game.NetworkInformation.opponentCue);
        }

        if (currentPlayerNick != ruleManger.CurrentPlayerPlaying.Nick)
        {

            // Only the current master hands the master role to the other peer. That peer, now
            // shooting, then becomes the one that reports physics events.
            if (PhotonNetwork.isMasterClient)
                PhotonNetwork.SetMasterClient(PhotonNetwork.otherPlayers[0]);
        }

        // Only the peer whose stored name matches the current player unlocks its controls and lets
        // the stick rotate.
        if (ruleManger.CurrentPlayerPlaying.Nick == Game.NetworkInformation.PlayerName)
        {
            Game.GameController.ControllsLock.SetActive(false);
            Game.GameController.Stick.CanRotate = true;
        }
        else
        {
            Game.GameController.Stick.CanRotate = false;
        }
        StartCoroutine(TimeCounter());
    }

    /// <summary>
    /// Counts down from 30 to 0, waiting two seconds per step. That is 31 steps, about 62 seconds
    /// in total. If countTime is cleared, the loop exits with time still at 0 or above, so the turn
    /// does not end. If the loop runs out, time is -1 and the turn is finished, though
    /// RegisterShootFinnished sends that only from the master.
    /// </summary>
    IEnumerator<WaitForSeconds> TimeCounter()
    {
        if (!Game.GameController.gameover)
        {
            countTime = true;
            int time = 30;
            while (time >= 0 && countTime)
            {
                Time.text = time.ToString() + "s";
                time--;
                yield return new WaitForSeconds(2.0f);
            }
            if (time < 0)
            {
                RegisterShootFinnished();
            }
        }
    }
}
