using UnityEngine;

/// <summary>
/// Game against the computer on the same device. The computer picks a ball the rules allow, works out
/// the direction that sends it to the nearest pocket, turns the stick there and shoots.
/// </summary>
public class GamePlayVersusAIMaths : GamePlay
{
    /// <summary>
    /// Text field that displayes user's time remaining
    /// </summary>
    public TextMesh Time;

    /// <summary>
    /// Power of the computer's shots
    /// </summary>
    public float ComputerShootPower = 6f;

    /// <summary>
    /// Ball the computer aims at in its current turn
    /// </summary>
    public GameObject ComputerTarget;

    private Player firstPlayer;

    private Player secondPlayer;

    private Vector3 computerShootDirection;

    void Start()
    {
        firstPlayer = new Player(Game.PlayerInformation.PlayerName);
        // StickController refuses mouse aiming while the player named "Computer" is on turn.
        secondPlayer = new Player("Computer");
        Time.text = string.Empty;
        ruleManger = new EightRuleManager(firstPlayer, secondPlayer);

        ruleManger.OnFoulMade += Game.GameController.FoulMade;
        ruleManger.OnGameFinnished += ShowGameOverInfo;

        Game.GameController.UpdatePlayerInfo(ruleManger.FirstPlayer, ruleManger.SecondPlayer, ruleManger.CurrentPlayerPlaying);
    }

    void Update()
    {
        Game.GameController.SetStickActive();
    }

    void ShowGameOverInfo(Player winner)
    {
        Game.GameController.gameover = true;
        if (winner == firstPlayer)
        {
            Game.PlayerInformation.RegisterPlayerWon();
            Game.MessageBox.ShowMessage(MessageBox.MessageType.MatchWon);
        }
        else
        {
            Game.PlayerInformation.RegisterPlayeLost();
            Game.MessageBox.ShowMessage(MessageBox.MessageType.MatchLost);
        }
    }

    public override bool IsShotAllowed(BillardBallType BillardBallType)
    {
        return ruleManger.IsShotAllowed(BillardBallType);
    }

    public override void RegisterBallHitOtherBall(BillardBallType ballType)
    {
        ruleManger.RegisterWhiteBallHitOtherBall(ballType);
    }

    public override void RegisterBallInHole(GameObject ball, HoleType holeType)
    {
        BallController ballController = (BallController)ball.GetComponent(typeof(BallController));
        ruleManger.RegisterBallInHole(ballController.BillardBallType, holeType);
    }

    public override void RegisterShootFinnished()
    {
        Game.SoundController.PlaySound(Game.SoundController.windowOpenSound);
        ruleManger.RegisterShootFinnished();
        // The controls stay locked while the computer is on turn.
        bool computerTurn = ruleManger.CurrentPlayerPlaying == secondPlayer;
        Game.GameController.ControllsLock.SetActive(computerTurn);
        if (computerTurn && !Game.GameController.gameover)
        {
            ComputerAim();
        }
    }

    public override void RegisterBallStarted()
    {
        Game.GameController.ControllsLock.SetActive(true);
        ruleManger.RegisterShootStarted();
    }

    /// <summary>
    /// Aims the white ball at the point two ball radii behind the target, on the line from the pocket
    /// through the target, so the target rolls on to the pocket.
    /// </summary>
    private void ComputerAim()
    {
        ComputerTarget = PickTarget();
        if (ComputerTarget == null)
            return;
        Vector3 target = ComputerTarget.transform.position;
        Vector3 pocket = Game.GameController.pockets[0].transform.position;
        foreach (var hole in Game.GameController.pockets)
        {
            if ((hole.transform.position - target).magnitude < (pocket - target).magnitude)
                pocket = hole.transform.position;
        }
        float radius = ComputerTarget.GetComponent<SphereCollider>().radius * ComputerTarget.transform.localScale.x;
        Vector3 aimPoint = target + (target - pocket).normalized * 2 * radius;
        Vector3 direction = aimPoint - WhiteBall.transform.position;
        computerShootDirection = new Vector3(direction.x, direction.y, 0).normalized;
        Game.GameController.Stick.UpdateStickRotationAI(computerShootDirection);
    }

    /// <summary>
    /// The nearest ball the rules allow; the black only when no other is allowed.
    /// </summary>
    private GameObject PickTarget()
    {
        GameObject best = null;
        foreach (var ball in Balls)
        {
            var ballType = ball.GetComponent<BallController>().BillardBallType;
            if (!ruleManger.IsShotAllowed(ballType))
                continue;
            if (best == null || Better(ball, ballType, best))
                best = ball;
        }
        return best;
    }

    private bool Better(GameObject ball, BillardBallType ballType, GameObject best)
    {
        bool bestIsBlack = best.GetComponent<BallController>().BillardBallType == BillardBallType.Black;
        if ((ballType == BillardBallType.Black) != bestIsBlack)
            return bestIsBlack;
        return (ball.transform.position - WhiteBall.transform.position).magnitude < (best.transform.position - WhiteBall.transform.position).magnitude;
    }

    /// <summary>
    /// Called when the stick has turned to the computer's direction.
    /// </summary>
    public void ComputerActualShoot()
    {
        Game.GameController.Shoot(ComputerShootPower);
    }
}
