/*
 * Declares a tag and a particle system; its trigger-enter handler runs no code.
 */
using UnityEngine;

public class PlayParticleOnTrigger : MonoBehaviour
{
    public string objectTag;
    public ParticleSystem ps;

    private void OnTriggerEnter(Collider other)
    {

    }
}
