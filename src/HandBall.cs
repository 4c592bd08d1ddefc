/*
 * Lets a player drag the white ball with the mouse while ball in hand is enabled. During a drag
 * the ball follows the cursor in x and y with its collider off and its rigidbody kinematic.
 * Touching another ball, a wall, the Base or a HandBallCollider snaps it back to startPosition,
 * the last spot recorded while the ball was clear. The cue stick is hidden during the drag, and
 * otherwise shown and placed on the white ball.
 */
using UnityEngine;

public class HandBall : MonoBehaviour
{

    Ray ray;
    RaycastHit hit;
    private bool on = false;

    public Vector3 startPosition;
    public string colliderName;
    public Transform sprite;
    public Collider Base;
    public GameObject handBallColliders;
    public bool IsBallInHand;
    public bool BaseHandBall;


    public void Enable(bool enableBallInHand)
    {
        IsBallInHand = enableBallInHand;
    }

    void OnMouseDown()
    {
        // A press starts a drag only when ball in hand is enabled.
        on = IsBallInHand;
    }

    void OnMouseUp()
    {
        on = false;
        // Physics returns on release.
        this.GetComponent<Collider>().enabled = true;
        this.GetComponent<Rigidbody>().isKinematic = false;
    }


    void Start()
    {
        startPosition = transform.position;
        IsBallInHand = false;
    }



    void OnTriggerEnter(Collider col)
    {
        colliderName = col.name;
        if (col.tag == "Ball" || col.name == "Wall" || col.name == "Base" || col.name == "HandBallCollider")
        {
            transform.position = startPosition;
            on = false;
            colliderName = string.Empty;
        }
    }



    void Update()
    {
        // On the break, the Base collider is on during a drag, so entering it snaps the ball back.
        BaseHandBall = Game.GameController.gamePlay.ruleManger.TableState == TableState.BeforeBreakingShoot;
        Base.enabled = BaseHandBall && on;

        if (BaseHandBall && colliderName != "Base")
        {
            startPosition = transform.position;
        }

        //if for some reason the ball is insed table, update startPosition
        if (colliderName != "Ball" && colliderName != "Wall" && colliderName != "HandBallCollider")
        {
            startPosition = transform.position;
        }
        handBallColliders.SetActive(on);
        if (on)
        {
            Game.GameController.Stick.gameObject.SetActive(false);


            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // Keeps the ball's depth; only x and y follow the mouse.
            transform.position = new Vector3(mousePosition.x, mousePosition.y, transform.position.z);

            this.GetComponent<Collider>().enabled = false;
            this.GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            Game.GameController.Stick.gameObject.SetActive(true);
            Game.GameController.Stick.UpdateStickPosition();
        }
    }
}
