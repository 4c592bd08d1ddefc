
/*
 * Clicking this object's collider loads the _MainMenu scene.
 */
using UnityEngine;

public class CloseScript : MonoBehaviour
{
    private GameObject CloseWindow;

    void OnMouseDown()
    {
        Application.LoadLevel("_MainMenu");
    }
}
