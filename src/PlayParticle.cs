/*
 * Starts the assigned particle system after a delay given in seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayParticle : MonoBehaviour
{
    public ParticleSystem ps;

    public void Play(float delay)
    {
        StartCoroutine(PlayPs(delay));
    }

    private IEnumerator PlayPs(float delay)
    {
        // WaitForSeconds counts scaled time, so Time.timeScale stretches or shrinks this delay.
        yield return new WaitForSeconds(delay);
        ps.Play();
    }
}
