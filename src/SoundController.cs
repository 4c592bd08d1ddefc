/*
 * Puts the given clip on this object's AudioSource and plays it, so a new sound cuts off the
 * previous one.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioClip clickAudioClip;
    public AudioClip windowOpenSound;

    public void PlaySound(AudioClip clip)
    {
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().Play();
    }
}
