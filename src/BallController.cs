/*
 * Gives each ball a random starting rotation and keeps its shadow 0.5 units toward negative z
 * every frame. On hitting a wall or another ball it plays a sound whose volume scales with the
 * ball's speed. Inside a Photon room the same clip and volume are sent to the other players by
 * RPC, and the receiving methods only play the sound locally, so nothing is echoed back.
 */
using UnityEngine;

public class BallController : MonoBehaviour
{
    private const float shadowHeight = 0.5f;
    public bool shadowFollow = true;
    public Transform shadow;

    private Transform cachedTransform;
    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 scanPos;
    public AudioClip hitWallAudioClip;
    public AudioClip hitBallAudioClip;
    public GameObject notAllowed;
    public bool whiteBallHitOtherBall;
    public Ghost GhostBall;
    public BillardBallType BillardBallType;

    void Start()
    {
        // The int overload of Random.Range excludes the maximum, so each axis gets a whole number
        // of degrees from 0 to 359.
        transform.Rotate(new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));
        cachedTransform = transform;
    }

    void Update()
    {
        if (shadowFollow)
            shadow.position = new Vector3(cachedTransform.position.x, cachedTransform.position.y, cachedTransform.position.z - shadowHeight);
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Wall")
        {
            // A speed of 10 gives volume 0.5, and AudioSource clamps volume to 1 from a speed of
            // 20 upward.
            GetComponent<AudioSource>().volume = GetComponent<Rigidbody>().velocity.magnitude / 20.0f;

            GetComponent<AudioSource>().clip = hitWallAudioClip;
            GetComponent<AudioSource>().Play();

            if (PhotonNetwork.inRoom)
            {
                PhotonView.Get(this).RPC("PlayHitWallSound", PhotonTargets.Others, GetComponent<AudioSource>().volume);
            }
        }
        else if (col.transform.tag == "Ball")
        {
            // Ball hits use a softer scale, so speed 15 gives 0.5. The volume is set before the
            // speed check, so a contact slower than 0.2 changes the volume but plays and sends
            // nothing.
            GetComponent<AudioSource>().volume = GetComponent<Rigidbody>().velocity.magnitude / 30.0f;
            if (GetComponent<Rigidbody>().velocity.magnitude < 0.2f)
                return;

            GetComponent<AudioSource>().clip = hitBallAudioClip;
            GetComponent<AudioSource>().Play();

            if (PhotonNetwork.inRoom)
            {
                PhotonView.Get(this).RPC("PlayHitBallSound", PhotonTargets.Others, GetComponent<AudioSource>().volume);
            }
        }
    }

    /// <summary>
    /// The receiver plays the clip at the sender's volume rather than working it out from its own
    /// physics.
    /// </summary>
    [RPC]
    void PlayHitBallSound(float volume)
    {
        GetComponent<AudioSource>().volume = volume;
        GetComponent<AudioSource>().clip = hitBallAudioClip;
        GetComponent<AudioSource>().Play();
    }

    [RPC]
    void PlayHitWallSound(float volume)
    {
        GetComponent<AudioSource>().volume = volume;
        GetComponent<AudioSource>().clip = hitWallAudioClip;
        GetComponent<AudioSource>().Play();
    }
}
