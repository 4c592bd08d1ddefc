/*
 * On Awake, a networked object that this client does not own gets a kinematic Rigidbody, so
 * physics no longer moves it.
 */
using UnityEngine;
 
 
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof (PhotonView))]
public class OnAwakePhysicsSettings : Photon.MonoBehaviour
{
 
    void Awake()
    {
        if (!this.photonView.isMine)
        {
            Rigidbody rb = GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.isKinematic = true;
            }
        }
    }
}
