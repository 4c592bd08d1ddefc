/*
 * Raises OnButtonClicked with this GameObject when its collider is pressed, as long as a handler
 * is subscribed.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour 
{
    public delegate void GuiEventHandler(GameObject sender);
    public event GuiEventHandler OnButtonClicked;

    void OnMouseDown()
    {
        if(OnButtonClicked != null)
        {
            OnButtonClicked(this.gameObject);
        }
    }
}
