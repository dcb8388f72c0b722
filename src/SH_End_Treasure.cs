/*
 * When the Player enters its trigger, turns on the fx and confetti objects, waits 0.1 s, then
 * eases this object's local position toward the chest's over half a second.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class SH_End_Treasure : MonoBehaviour
{
    public GameObject fx;
    public GameObject confetti;
    public GameObject chest;
    void OnEnable()
    {
        EventManager.PlayerDeath += OnPlayerDeath;
    }
    void OnDisable()
    {
        EventManager.PlayerDeath -= OnPlayerDeath;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(GetEaten());
        }
    }
    IEnumerator GetEaten()
    {
        fx.SetActive(true);
        confetti.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        float elapsed = 0f;
        while (elapsed < 0.5f)
        {
            elapsed += Time.deltaTime;
            // The fraction elapsed/0.5 grows each frame and Vector3.Lerp clamps it at 1, so the
            // final frame lands on the chest's position.
            transform.localPosition = Vector3.Lerp(transform.localPosition, chest.transform.localPosition, elapsed / 0.5f);
            yield return null;
        }
        yield return new WaitForSeconds(0.31f);
    }
    private void OnPlayerDeath()
    {
    }
}
