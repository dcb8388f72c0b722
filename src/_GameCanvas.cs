/*
 * Publishes itself statically and, on SetGirth, writes GameManager's girthCount into the girth
 * text.
 */
using UnityEngine;
using TMPro;

public class _GameCanvas : MonoBehaviour
{
    public static _GameCanvas instance;

    public TextMeshProUGUI girthTxt;

    private void Awake()
    {
        instance = this;
    }

    public void SetGirth()
    {
        girthTxt.text = GameManager.Instance.girthCount.ToString();
    }
}
