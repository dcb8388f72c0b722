/*
 * Holds the game's audio sources and Inspector-assigned clips, and exposes them through a static
 * instance. Awake publishes that instance and looks up the GameManager. PlaySFX plays a clip on
 * the effects source only while the manager's canSFX flag is true, so it needs Awake to have run
 * first.
 */
using UnityEngine;

public class LantaLor_AudioManager : MonoBehaviour
{
    /// <summary>
    /// The public setter lets any script replace this; if several managers exist, the last one to
    /// run Awake wins.
    /// </summary>
    public static LantaLor_AudioManager Instance { get; set; }

    // Editor Assignables
    [Header("Audio Sources")]
    public AudioSource effects;
    public AudioSource gameplay;

    [Header("Liquid")]
    public AudioClip splashClip;
    public AudioClip rippleClip;
    public AudioClip dipOutClip;

    [Header("Ironing")]
    public AudioClip steamClip;
    public AudioClip steamPuffClip;

    [Header("Spraying")]
    public AudioClip canShakeClip;
    public AudioClip canSprayClip;

    [Header("Stamping")]
    public AudioClip stampClip;

    [Header("Effects")]
    public AudioClip levelCompleteClip;
    public AudioClip starClip;
    public AudioClip starBurstClip;

    public AudioClip counterCashClip;
    public AudioClip counterPercentageClip;

    public AudioClip cheerClip;
    public AudioClip confettiClip;
    public AudioClip soldClip;
    public AudioClip customerClip;
    public AudioClip positiveNoise;
    public AudioClip negativeNoise;
    public AudioClip confetti;
    public AudioClip cash;


    // Script Assignables
    private GameManager manager;

    void Awake()
    {
        Instance = this;
        // PlaySFX reads this field on every call, so a scene with no active GameManager leaves it
        // null.
        manager = FindObjectOfType<GameManager>();
    }

    #region Established
    void Update() { }

    public void PlaySFX(AudioClip effect, float vol = 1)
    {
        if (manager.canSFX)
        {
            // PlayOneShot layers the clip over whatever the effects source is already playing
            // rather than replacing it; a vol of 0.5 plays the clip at half the source's volume.
            effects.PlayOneShot(effect, vol);
        }
    }

    public void PlayGameplay(AudioClip effect, float vol = 1, float pitch = 1, bool canLoop = false) { }

    /// <summary>
    /// Ripple and spray get dedicated entry points instead of going through PlaySFX or
    /// PlayGameplay with a clip.
    /// </summary>
    public void PlayRipple() { }

    public void PlaySpray() { }

    public void StopEffect() { }

    public void StopGameplay() { }

    #endregion
}
