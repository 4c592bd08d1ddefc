using UnityEngine;

/// <summary>
/// This demo component demonstrates how to allocate and use a PhotonView (aka "ViewID") manually.
/// </summary>
/// <remarks>Attach this to the same object as the PhotonView.</remarks>
[RequireComponent(typeof(PhotonView))]
public class ManualPhotonViewAllocator : MonoBehaviour
{
    public GameObject Prefab;

    public void AllocateManualPhotonView()
    {
        PhotonView view = this.gameObject.GetPhotonView();
        if (view == null)
        {
            Debug.LogError("Can't do manual instantiation without PhotonView component.");
            return;
        }

        // The id is allocated once by the caller and sent in the RPC, so every client gives its
        // copy the same viewID.
        int manualId = PhotonNetwork.AllocateViewID();
        // AllBuffered also replays this call to players who join later, so they create the object
        // too.
        view.RPC("InstantiateRpc", PhotonTargets.AllBuffered, manualId); //Instantiate an object for all users, including yourself
    }
    [RPC]
    public void InstantiateRpc(int viewID)
    {
        // Each copy spawns 5 units above the last input hit position on that client.
        GameObject res = Instantiate(Prefab, InputToEvent.inputHitPos + new Vector3(0f, 5f, 0f), Quaternion.identity) as GameObject;
        res.GetPhotonView().viewID = viewID;  //Put the manual id into the instantiated gameobject

        // The copy was made with plain Instantiate, so a click must remove it through DestroyRpc
        // rather than PhotonNetwork.Destroy.
        OnClickDestroy ocd = res.GetComponent<OnClickDestroy>();
        ocd.DestroyByRpc = true;
    }
}
