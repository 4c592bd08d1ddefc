/*
 * Aims the cue stick around the white ball. A human player turns it by pressing on the table
 * collider and moving the mouse, and the shot direction is fixed on release. The computer turns it
 * through a coroutine that then raises OnRotationFinished. The stick is moved onto the white ball
 * every frame, and GameController pushes the ball along ShootDirection.
 */
using System.Collections;
using UnityEngine;

public class StickController : MonoBehaviour
{

    Ray mouseRay;
    RaycastHit mouseRaycastHit;
    private bool shootCoroutineRunning = false;

    public Transform WhiteBall;
    public Vector3 ShootDirection;
    public Transform StickImage;
    public GameObject AimingBall;
    public SpriteRenderer stickSprite;
    public bool rotating;
    public float stickDistance;

    public bool CanRotate { get; set; }

    void Start()
    {
        CanRotate = true;
        ShootDirection = -transform.right;
        transform.position = WhiteBall.position;
    }

    void Update()
    {

        if (Input.GetButtonDown("Fire1") && !Game.GameController.GUI_Active)
        {
            // Presses are ignored while a player named Computer has the turn.
            if (Game.GameController.gamePlay.ruleManger.CurrentPlayerPlaying.Nick != "Computer")
            {
                mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(mouseRay, out mouseRaycastHit))
                {
                    if (mouseRaycastHit.transform.name == "OnTableCollider")
                    {
                        rotating = true;
                    }
                }
            }
        }

        if (Input.GetButtonUp("Fire1") && !Game.GameController.GUI_Active)
        {
            rotating = false;
            ShootDirection = -transform.right;
        }

        if (rotating && CanRotate) Rotate();

        UpdateStickPosition();
    }

    private void Rotate()
    {
        // In a networked game only the master client turns the stick.
        if (PhotonNetwork.connected)
        {
            if (!PhotonNetwork.isMasterClient)
            {
                return;
            }
            
        }
        Vector3 objectScreenPos = Camera.main.WorldToScreenPoint(WhiteBall.position);
        Vector3 dir = Input.mousePosition - objectScreenPos;
        // The stick points from the ball toward the mouse, so the shot goes the other way: with
        // the mouse straight above, the angle is 90, right points up and the shot goes down.
        var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        UpdateStickRotation(angle);
    }

    public void UpdateStickPosition()
    {
        transform.position = WhiteBall.transform.position;
    }

    public void UpdateStickRotationAI(Vector3 computerShootDirection)
    {
        StartCoroutine(ComputerRotate(computerShootDirection));
    }

    private void UpdateStickRotation(float angle)
    {
        transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle));
    }

    public void Active(bool active)
    {
        stickSprite.enabled = active;
        AimingBall.SetActive(active);
    }


    public void PresitionRotate(float angle)
    {

        // Recovers the current angle (0 to 180 from Vector3.right, negative when right points
        // below horizontal) and adds the offset; with right 30 degrees below horizontal, the
        // result is -30 plus angle.
        var sign = (Vector3.Angle(transform.right, Vector3.up) > 90) ? -1 : 1;
        float startAngle = Vector3.Angle(transform.right, Vector3.right);
        transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, sign * startAngle + angle));
    }

    private bool IsMoving(GameObject gameObject)
    {
        return gameObject.GetComponent<Rigidbody>().velocity != Vector3.zero;
    }


    //AI
    public delegate void RotationFinishedDelegate();

    public event RotationFinishedDelegate OnRotationFinished;

    private IEnumerator ComputerRotate(Vector3 computerShootDirection)
    {
        // After a one-second pause, sweeps one degree per step from 0 or 180, whichever side faces
        // the target, until within 10 degrees. It then snaps to the exact direction and waits half
        // a second before notifying listeners.
        yield return new WaitForSeconds(1);
        var startAngle = (Vector3.Angle(-Vector3.right, -computerShootDirection) > 90) ? 0 : 180;
        var sign = (Vector3.Angle(Vector3.up, -computerShootDirection) > 90) ? -1 : 1;

        var angle = startAngle;

        if (angle==180)
        {
            sign*=-1;
        }
        while (Vector3.Angle(transform.right, -computerShootDirection) > 10 || angle>360)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle += sign));
            yield return new WaitForSeconds(Vector3.Angle(transform.right, -computerShootDirection) / 1000000);
        }
        transform.right = -computerShootDirection;
        ShootDirection = computerShootDirection;

        yield return new WaitForSeconds(0.5f);


        if (OnRotationFinished != null)
        {
            OnRotationFinished();
        }
    }





}
