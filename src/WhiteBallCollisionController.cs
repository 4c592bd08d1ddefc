/*
 * Reports, through OnWhiteBallHitOtherBall, the type of each ball tagged Ball that the white ball
 * starts touching; GameController subscribes and forwards it to the current game mode.
 */
using UnityEngine;

public class WhiteBallCollisionController : MonoBehaviour {

    public event WhiteBallHitOtherBallDelegate OnWhiteBallHitOtherBall;

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Ball")
        {
            var target = col.gameObject;
            var ballController = target.GetComponent<BallController>();
            if (OnWhiteBallHitOtherBall!=null)
            {
                OnWhiteBallHitOtherBall(ballController.BillardBallType);
            }
        }
    }

    public delegate void WhiteBallHitOtherBallDelegate(BillardBallType hitBall);
    
}
