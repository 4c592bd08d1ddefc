using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class MoveByKeys : Photon.MonoBehaviour
{
    public float speed = 10f;


    /// <summary>
    /// Runs only while enabled, and Start enables it only for the owner of the PhotonView.
    /// </summary>
    void Update()
    {
        // this object moves as you press these keys
        if (Input.GetKey(KeyCode.A))
        {
            // Scaled by deltaTime, so speed is units per second; opposite keys held together
            // cancel out.
            transform.position += Vector3.left * speed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.position += Vector3.right * speed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.W))
        {
            transform.position += Vector3.forward * speed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.position += Vector3.back * speed * Time.deltaTime;
        }
    }

    void Start()
    {
        this.enabled = photonView.isMine;  // we enable this component in case we control this object
    }
}
