/*
 * Holds the tuning values and pattern assets for vibration feedback played through the
 * NiceVibrations library, reachable through a static instance. The intensity and sharpness
 * defaults can be overridden in the Inspector, and the four TextAsset fields take AHAP haptic
 * pattern files assigned in the editor.
 */
using MoreMountains.NiceVibrations;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LantaLor_HapticManager : MonoBehaviour
{
    public static LantaLor_HapticManager Instance { get; set; }

    // Editor Assignables

    // Script Assignables
    private GameManager manager;

    // Control Settings
    [Header("Control Settings")]
    public float intensity = 4;
    /// <summary>
    /// Serialized Inspector values replace these initializers, so 4 and 1 apply only to a freshly
    /// added component.
    /// </summary>
    public float sharpness = 1;

    private bool isContinuousPlaying;
    private Coroutine continuousPlaying;

    // Advanced Patterns
    [Header("Advanced Patterns")]
    public TextAsset stampAHAP;
    public TextAsset starsAHAP;
    public TextAsset moneyAHAP;

    public TextAsset splashAHAP;

    void Awake() { }

    #region Established
    void Update() { }

    public void PlayStamp() { }

    public void PlayStars() { }

    public void PlayMoneyShower() { }

    public void PlaySplash() { }

    public void PlayContinuous(float _intensity, float _sharpness, float _duration, bool reset = false) { }

    public IEnumerator _PlayContinuous(float _intensity, float _sharpness, float _duration) { yield break; }

    public void PlayTransient(float _intensity, float _sharpness) { }

    public void StopContinuous() { }

    public void ButtonPress() { }

    public void PlayPreset(HapticTypes type) { }

    public IEnumerator PlayIncrementer() { yield break; }
    #endregion
}
