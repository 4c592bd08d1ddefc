using UnityEngine;

/// <summary>
/// Destroy networked gameobjects on click
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class OnClickDestroy : Photon.MonoBehaviour
{
    public bool DestroyByRpc;

    void OnClick()
    {
        // Objects made with PhotonNetwork.Instantiate use PhotonNetwork.Destroy; manually
        // allocated ones set DestroyByRpc.
        if (!DestroyByRpc)
        {
            PhotonNetwork.Destroy(this.gameObject);
        }
        else
        {
            this.photonView.RPC("DestroyRpc", PhotonTargets.AllBuffered);
        }
    }
    //This RPC can only be sent for and destroyed by the owner of the GameObject. Be sure to call it for all, including yourself!
    [RPC]
    public void DestroyRpc()
    {
        Destroy(this.gameObject);
        // Destroy is deferred to the end of the frame, so photonView can still be read here.
        PhotonNetwork.UnAllocateViewID(this.photonView.viewID);
    }

}
