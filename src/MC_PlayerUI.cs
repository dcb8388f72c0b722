/*
 * Drives purchase UI: hides the buy display, shows the not-enough warning and empties the fill
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class MC_PlayerUI : MonoBehaviour
{
    public static MC_PlayerUI Instance { get; private set; }

    public GameObject buyDisplay;
    public GameObject notEnoughWarning;
    public Image fillImage;

    private void Awake()
    {
        Instance = this;
    }

    public void DisableBuyDisplay()
    {
        buyDisplay.SetActive(false);
    }

    public void WarningNotEnough()
    {
        notEnoughWarning.SetActive(true);
    }

    public void ResetCurrentFillPercentage()
    {
        // fillAmount runs from 0 to 1, so 0 draws an empty bar.
        fillImage.fillAmount = 0f;
    }
}
