/*
 * Runs one match in the scene. At Start it activates the game-mode object chosen by the GameMode
 * player preference, uses its GamePlay, and from then on forwards white-ball contacts and pocketed
 * balls to it. A shot goes through Shoot, which pushes the white ball and calls
 * RegisterBallStarted; half a second later RegisterShootMade marks the shot as running. Update
 * then waits until every ball is still, calls RegisterShootFinnished once and redraws both player
 * labels from the rule manager. It also handles table, cue and ball skins, sounds, the not-allowed
 * aiming marker and re-spotting the white ball after fouls.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class GameController : MonoBehaviour {

    GamePlayMode playMode;

    public GameObject VersusAI;

    public GameObject VersusFriend;

    public GameObject Online;

    public GamePlay gamePlay;

    public GameObject ControllsLock;

    public BallRotationController ballRotationController;


    /// <summary>
    /// Set by RegisterShootMade and cleared in Update, so the end of a shot is registered once even
    /// though the balls stay still for many frames.
    /// </summary>
    private bool isJustAfterShoot;


    public List<GameObject> Balls;
    private List<GameObject> ballsInTextureOrder;
    public TextMesh debug;
    public bool gameover;
    public bool isMyTurn;

    public SpriteRenderer Table;
    public SpriteRenderer Cue;

    public string ballset;

    public AudioClip shotAudioClip;

    public AudioClip pocketAudioClip;

    public GameObject WhiteBall;

    public StickController Stick;

    public BallRotationController BallRotation;

    public GameObject[] pockets;

    /// <summary>
    /// Captured at Start; certain fouls put the white ball back here.
    /// </summary>
    public Vector3 StartPosition;

    public WhiteBallCollisionController whiteBallCollisionController;

    public PowerStickController stickPowerController;

    public PlayerTurnInfoLabel fistPlayerTurnInfoLabel;

    public PlayerTurnInfoLabel secondPlayerTurnInfoLabel;

    public FoulInfoController FoulInfoController;
    public GameObject ShotNotAllowedIndicator;
    RaycastHit hit;

    /// <summary>
    /// While true, StickController ignores mouse presses and releases.
    /// </summary>
    public bool GUI_Active=false;

    public GameObject LockView;
    public bool shouldBeVisible = true;

    /// <summary>
    /// Swaps the table and cue sprites and retextures the balls still on the table.
    /// </summary>
    public void LoadGame(Sprite table, Sprite cue, string ballSet)
    {
        ballset = ballSet;
        Table.sprite = table;
        Cue.sprite = cue;
        LoadBallTextures(ballSet);
    }

    public void RefreshControlls()
    {
        ballRotationController.RestorePosition();
    }

    public void LoadTable(Sprite table)
    {
        Table.sprite = table;
    }

    public void LoadCue(Sprite cue)
    {
        Cue.sprite = cue;
    }

    /// <summary>
    /// Unlike LoadGame, also tells both turn labels to reload their turn balls.
    /// </summary>
    public void LoadBallSet(string ballSet)
    {
        ballset = ballSet;
        LoadBallTextures(ballSet);
        fistPlayerTurnInfoLabel.ReloadTurnBalls();
        secondPlayerTurnInfoLabel.ReloadTurnBalls();
    }

    void Awake()
    {
        // Kept whole, because potted balls drop out of Balls and would shift the texture numbers.
        ballsInTextureOrder = new List<GameObject>(Balls);
    }

    void Start()
    {
        StartPosition = WhiteBall.transform.position;
        whiteBallCollisionController.OnWhiteBallHitOtherBall += RegisterBallHitAnotherBall;
        // ActivateGamePlay replaces gamePlay, so the ball list is handed over only afterwards;
        // both then refer to the same list.
        ActivateGamePlay();
        gamePlay.Balls = Balls;
    }

    private void ActivateGamePlay()
    {
        // At most one branch matches; any other value leaves gamePlay unchanged.
        if (PlayerPrefs.GetString("GameMode") == "VS_AI")
        {
           
            VersusAI.SetActive(true);
           
            gamePlay = VersusAI.GetComponent<GamePlayVersusAIMaths>();
            // The computer shoots only after the stick has finished turning toward its chosen
            // direction.
            Stick.OnRotationFinished += ((GamePlayVersusAIMaths)gamePlay).ComputerActualShoot;
        }
        if (PlayerPrefs.GetString("GameMode") == "VS_FRIEND")
        {
           
            VersusFriend.SetActive(true);
            gamePlay = VersusFriend.GetComponent<GamePlayVersusPlayer>();
         
        }
        if (PlayerPrefs.GetString("GameMode") == "ONLINE")
        {
          
            Online.SetActive(true);
            gamePlay = Online.GetComponent<GamePlayOnline>();

        }
    }

    void Update()
    {
        CheckIfShotIsAllowed();
        if (IsShootFinnished())
        {            
            // Cleared before calling into the rules so later still frames do not register the same
            // shot again.
            isJustAfterShoot = false;
            gamePlay.RegisterShootFinnished();
            UpdatePlayerInfo(gamePlay.ruleManger.FirstPlayer, gamePlay.ruleManger.SecondPlayer, gamePlay.ruleManger.CurrentPlayerPlaying);
            // Gravity was turned off if the white ball was pocketed; it is restored once the shot
            // is over.
            WhiteBall.GetComponent<Rigidbody>().useGravity = true;

        }
    }

    public void UpdatePlayerInfo(Player firstPlayer, Player secondPlayer, Player currentPlayer)
    {
        fistPlayerTurnInfoLabel.SetBallType(firstPlayer.BillarBallType);
        fistPlayerTurnInfoLabel.TurnBallEnable((firstPlayer == currentPlayer));
        secondPlayerTurnInfoLabel.SetBallType(secondPlayer.BillarBallType);
        secondPlayerTurnInfoLabel.TurnBallEnable((secondPlayer == currentPlayer));
        fistPlayerTurnInfoLabel.SetPlayerName(firstPlayer.Nick);
        secondPlayerTurnInfoLabel.SetPlayerName(secondPlayer.Nick);
    }

    /// <summary>
    /// Casts from the white ball along the stick's aim. If the first object hit is a ball the rules
    /// forbid as a first contact, the marker moves under that ball; when the ray hits nothing, the
    /// marker keeps its previous state.
    /// </summary>
    private void CheckIfShotIsAllowed()
    {
        if (Physics.Raycast(WhiteBall.transform.position, -Stick.transform.right, out hit))
        {

            if (!ControllsLock.active && Stick.isActiveAndEnabled && hit.transform.tag == "Ball" &&
                !gamePlay.IsShotAllowed(hit.transform.GetComponent<BallController>().BillardBallType))
            {
                ShotNotAllowedIndicator.transform.position = hit.transform.GetComponent<BallController>().shadow.position;
                ShotNotAllowedIndicator.SetActive(true);
            }
            else
            {
                ShotNotAllowedIndicator.SetActive(false);
            }
        }
    }

    public void SetStickActive()
    {
        if (Stick != null)
        {
            
            // Shows the stick sprite and aiming ball only while everything is still; the other
            // overload toggles the whole stick object instead.
            Stick.Active(IsEveryBallIsStill());

        }
    }

    public void SetStickActive(bool active)
    {
        if (Stick != null)
        {
            Stick.gameObject.SetActive(active);
        }
    }

    public bool IsShootFinnished()
    {
        return IsEveryBallIsStill() && isJustAfterShoot;
    }

    public bool IsEveryBallIsStill()
    {
        bool isEveryBallStill = true;
        foreach (var ball in Balls)
        {
            // Other balls count as still below a speed of 0.2, so 0.15 passes, but the white ball
            // must be exactly at rest.
            if (ball.GetComponent<Rigidbody>().velocity.magnitude > 0.2f)
            {
                isEveryBallStill = false;
                break;
            }
        }

        return WhiteBall.GetComponent<Rigidbody>().velocity == Vector3.zero && isEveryBallStill;
    }

    public void RegisterBallInHole(GameObject ball, HoleType holeType)
    {
        // The rules see the ball before it is destroyed.
        gamePlay.RegisterBallInHole(ball, holeType);
        RemoveBallFromTable(ball);
        PlayBallInPocketSound();
    }

    private void RemoveBallFromTable(GameObject ball)
    {
        var ballController = (BallController)ball.GetComponent(typeof(BallController));

        if (ballController.BillardBallType != BillardBallType.White)
        {
            // Balls is shared with gamePlay, so the removal shows there as well; the ball's parent
            // object is destroyed with it.
            Balls.Remove(ball);
            Destroy(ball.transform.parent.gameObject);
        }
        else
        {
            // The white ball stays in the scene, held still without gravity until the shot ends.
            ball.GetComponent<Rigidbody>().useGravity = false;
            ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
            ball.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        }
    }

    public void PlayBallInPocketSound()
    {
        GetComponent<AudioSource>().volume = 1;
        GetComponent<AudioSource>().clip = pocketAudioClip;
        GetComponent<AudioSource>().Play();
    }

    public void PlayShootSound(float volume)
    {
        // Volume scales with power, e.g. 15 gives 0.5; it is not clamped here.
        GetComponent<AudioSource>().volume = volume;
        GetComponent<AudioSource>().clip = shotAudioClip;
        GetComponent<AudioSource>().Play();
    }


    public void RegisterBallHitAnotherBall(BillardBallType ballType)
    {
        gamePlay.RegisterBallHitOtherBall(ballType);
    }

    public void Shoot(float shootPower)
    {
        // Only a white ball at rest can be struck, so a call while it moves does nothing.
        if (WhiteBall.GetComponent<Rigidbody>().velocity == Vector3.zero)
        {
            WhiteBall.GetComponent<Rigidbody>().AddForce(Stick.ShootDirection*shootPower, ForceMode.Impulse);
            gamePlay.RegisterBallStarted();
            WhiteBall.GetComponent<HandBall>().Enable(false);
            InvokeShootMade();
            PlayShootSound(shootPower/30f);
        }
    }

    public void LoadBallTextures(string ballset)
    {
        
        // Textures load from Resources/BallTextures/<ballset>/<n>, where n is the position in the
        // starting Balls list plus one; potted balls are skipped.
        for (int i = 0; i < ballsInTextureOrder.Count; i++)
        {
            if (ballsInTextureOrder[i] != null)
                ballsInTextureOrder[i].GetComponent<Renderer>().material.mainTexture = Resources.Load("BallTextures/" + ballset + "/" + (i + 1)) as Texture2D;
            
        }
    }

    public void InvokeShootMade()
    {
        // Delayed by half a second so the still-ball check in Update cannot pass before the
        // impulse has moved the white ball.
        Invoke("RegisterShootMade", 0.5f);
    }

    public void RegisterShootMade()
    {
        RefreshControlls();
        isJustAfterShoot = true;
    }

    public void FoulMade(FoulType foulType)
    {
        FoulInfoController.ShowFoulInfo(foulType);
        // After a foul the next player takes the white ball in hand.
        WhiteBall.GetComponent<HandBall>().Enable(true);
        // A pocketed white ball, or any foul while the table still waits for the break, puts the
        // white ball back at its start spot; other fouls leave it where it stopped.
        if (foulType == FoulType.WhiteBallDocked || gamePlay.ruleManger.TableState == TableState.BeforeBreakingShoot)
        {
            WhiteBall.transform.position = StartPosition;
        }
    }



}
