/*
 * Plays the main camera's sound and reports each object entering this trigger together with this
 * hole's type.
 */
using UnityEngine;

public class BallInHoleController : MonoBehaviour
{
    public HoleType HoleType;

    void OnTriggerEnter(Collider other)
    {
        Camera.main.GetComponent<AudioSource>().Play();
        Game.GameController.RegisterBallInHole(other.gameObject, HoleType);
    }
}
