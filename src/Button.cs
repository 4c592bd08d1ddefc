/*
 * Raises OnClicked, passing this GameObject as sender, when its collider gets a mouse press and a
 * handler is subscribed.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public delegate void ButtonClickedDelagate(object sender);
    public event ButtonClickedDelagate OnClicked;

    void OnMouseDown()
    {
        if (OnClicked != null)
        {
            OnClicked(this.gameObject);
        }
    }
}
