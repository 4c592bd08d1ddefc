using UnityEngine;


/// <summary>
/// Class implements local game between two players on the same device
/// </summary>
public class GamePlayVersusPlayer : GamePlay
{
    #region Delegates and Events

    /// <summary>
    /// Event to inform that shoot has been made
    /// </summary>
    public delegate void ShootMade();
    public event ShootMade OnShootMade;

    #endregion

    #region Local variables

    /// <summary>
    /// Hit of raycast
    /// </summary>
    private RaycastHit hit;
    
    /// <summary>
    /// Text field that displayes user's time remaining
    /// </summary>
    public TextMesh Time;
        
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

    #endregion

    #region MonoBehaviour Methods

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        // Fixed names, because local play has no network nicks to match against.
        firstPlayer = new Player("player1");
        secondPlayer = new Player("player2");
        // The text is cleared because local play runs no turn timer.
        Time.text = string.Empty;
        ruleManger = new EightRuleManager(firstPlayer, secondPlayer);

        ruleManger.OnFoulMade += Game.GameController.FoulMade;
        ruleManger.OnGameFinnished += ShowGameOverInfo;

        Game.GameController.UpdatePlayerInfo(ruleManger.FirstPlayer, ruleManger.SecondPlayer, ruleManger.CurrentPlayerPlaying);
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        Game.GameController.SetStickActive();
    }

    void ShowGameOverInfo(Player winner)
    {
        Game.MessageBox.ShowMessage(MessageBox.MessageType.PlayerWon);
    }

    /// <summary>
    /// Determinas wheter shot with desired ball is allowed
    /// </summary>
    /// <param name="BillardBallType"></param>
    /// <returns></returns>
    public override bool IsShotAllowed(BillardBallType BillardBallType)
    {
        // Local play never rejects a shot here, whatever the ball type.
        return true;
    }

    /// <summary>
    /// Local play applies events straight to the rules, with no master check.
    /// </summary>
    public override void RegisterBallHitOtherBall(BillardBallType ballType)
    {
        ruleManger.RegisterWhiteBallHitOtherBall(ballType);
    }

    /// <summary>
    /// Invoked when ball is added to hole collider
    /// </summary>
    /// <param name="ball"></param>
    public override void RegisterBallInHole(GameObject ball, HoleType holeType)
    {
        BallController ballController = (BallController)ball.GetComponent(typeof(BallController));
        ruleManger.RegisterBallInHole(ballController.BillardBallType, holeType);
    }

    /// <summary>
    /// Invoke when player's move is finnished
    /// </summary>
    public override void RegisterShootFinnished()
    {
        Game.SoundController.PlaySound(Game.SoundController.windowOpenSound);
        ruleManger.RegisterShootFinnished();
        // The controls unlock after the rules update, which passes the turn on the shared device.
        Game.GameController.ControllsLock.SetActive(false);
    }

    /// <summary>
    /// Invoke when a shoot is performed
    /// </summary>
    public override void RegisterBallStarted()
    {
        Game.GameController.ControllsLock.SetActive(true);
        ruleManger.RegisterShootStarted();
    }

    #endregion
}
