using UnityEngine;

/// <summary>
/// Marks an item that FadeEffectScript fades, with the alpha it fades in to; text items fade their
/// TextMesh, others their SpriteRenderer.
/// </summary>
public class OpacityValue : MonoBehaviour
{
    public bool text;
    public float opacity = 1f;
}
