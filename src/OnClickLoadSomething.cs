using UnityEngine;

public class OnClickLoadSomething : MonoBehaviour
{
    //A simple component for loading a scene or open a website on click

    public enum ResourceTypeOption : byte { Scene, Web }

    public ResourceTypeOption ResourceTypeToLoad;
    public string ResourceToLoad;


    public void OnClick()
    {
        // ResourceToLoad is a scene name for Scene and a URL for Web; any other enum value does
        // nothing.
        switch (this.ResourceTypeToLoad)
        {
            case ResourceTypeOption.Scene:
                Application.LoadLevel(ResourceToLoad);
                break;

            case ResourceTypeOption.Web:
                Application.OpenURL(ResourceToLoad);
                break;
        }
    }
}
