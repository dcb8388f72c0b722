/*
 * Plays the clip matching a given name as a one-shot on its AudioSource.
 */
using UnityEngine;

public class MC_AudioController : MonoBehaviour
{
    public static MC_AudioController Instance { get; private set; }

    public AudioSource source;
    public AudioClip[] clips;

    private void Awake()
    {
        Instance = this;
    }

    public void Play(string clipName)
    {
        foreach (AudioClip clip in clips)
        {
            // The first match wins, and a name with no match plays nothing.
            if (clip.name == clipName)
            {
                source.PlayOneShot(clip);
                return;
            }
        }
    }
}
