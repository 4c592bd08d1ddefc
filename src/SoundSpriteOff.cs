/*
 * Keeps this object's sprite fully transparent by zeroing its alpha every frame.
 */
using UnityEngine;

public class SoundSpriteOff : MonoBehaviour 
{
    public bool Sound;

	void Update () 
    {
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
	}
}
