using UnityEngine;

/// <summary>
/// The background a menu screen shows, sharp, and blurred while a window is open over it.
/// </summary>
public class BackGroundImage : MonoBehaviour
{
    public Sprite Image;
    public Sprite BluredImage;
}
