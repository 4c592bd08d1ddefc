using UnityEngine;


/// <summary>Used with 3dBoxes demo to show which gameobject is pointed at and which are we remotely owning.</summary>
[RequireComponent(typeof(InputToEvent))]
public class PointedAtGameObjectInfo : MonoBehaviour
{
    void OnGUI()
    {
        if (InputToEvent.goPointedAt != null)
        {
            // Objects without a PhotonView get no label.
            PhotonView view = InputToEvent.goPointedAt.GetPhotonView();
            if (view != null)
            {
                // Input.mousePosition counts up from the bottom and GUI rects count down from the
                // top, so y is flipped; the label sits 5 px right and 15 px up.
                GUI.Label(
                    new Rect(
                        Input.mousePosition.x + 5,
                        Screen.height - Input.mousePosition.y - 15,
                        300,
                        30),
                    string.Format("ViewID {0} InstID {1} Lvl {2} {3}", view.viewID, view.instantiationId, view.prefix, view.isSceneView ? "scene" : view.isMine ? "mine" : "owner: " + view.ownerId));
            }
        }
    }
}
