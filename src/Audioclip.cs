/*
 * Plays one of two clips through the object's AudioSource, fetched in Start, when a public method
 * is called.
 */
using UnityEngine;
using UnityEngine.Events;

public class Audioclip : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] clips;
    void Start() { audioSource = GetComponent<AudioSource>(); }
    void Update() { }
    public void PlayFirstClip()
    {
        // The clips array needs at least one entry here, and at least two for PlaySecondClip.
        audioSource.clip = clips[0];
        audioSource.Play();
    }
    public void PlaySecondClip()
    {
        audioSource.clip = clips[1];
        audioSource.Play();
    }
}
