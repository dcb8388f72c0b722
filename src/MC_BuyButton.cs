using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Firebase.Analytics;

/// <summary>
/// Buy button for one part type. Shows the price and raises it as transformers are unlocked.
/// </summary>
public class MC_BuyButton : MonoBehaviour
{
    public MC_Part.MC_PartType type;
    public Button button;

    public int cost; // first time cost
    private int baseCost; // main purchase cost
    public TextMeshProUGUI costTxt;

    private void Awake() {
        button.onClick.AddListener(OnButtonPress);
    }
    void Start()
    {
        // The starting cost is kept so each price is worked out from it, not from the last raised
        // price.
        baseCost = cost;
        UpdateOnZoneUnlock();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateCost();
    }

    void OnButtonPress() {

        // Zero or less money grants cost wans and returns without buying.
        if(MC_WanManager.Instance.Current <= 0) {
            //refund money!
            MC_WanManager.Instance.AddWans(cost);
            MC_PlayerUI.Instance.DisableBuyDisplay();

            return;
        }

        if (MC_WanManager.Instance.Current >= cost) {
            MC_WanManager.Instance.RemoveWans(cost);
            GameObject part = MC_GridController.Instance.AddPart(type);

            if(type == MC_Part.MC_PartType.LAMP) {
                //set the slot from the bottom of this part type
                part.GetComponent<MC_Part>().slot = MC_GridController.Instance.gridSlots[0];
            }

            MC_AudioController.Instance.Play("SFX_4");

            FirebaseAnalytics.LogEvent("part_bought", "part_type", type.ToString());
        }
        else {
            MC_PlayerUI.Instance.WarningNotEnough();
        }

        int unlocked = MC_Managers.Instance.GetTransformersUnlocked;

        // Exactly 2 unlocked sets cost to base*8^4 = base*4096.
        if(unlocked == 2 && unlocked <= 6) {
            cost = baseCost * (int)Mathf.Pow(3 + 5f, 4);
            return;
        }

        int baseStep = 0;

        // baseStep picks the base from the tens band: 1–10 gives 4, 11–20 gives 5, up to 8 for 41 and
        // over. 0 unlocked gives 3^0, so the base cost.
        if(unlocked >= 1 && unlocked <= 10) {
            baseStep = 1;
        }

        if(unlocked >= 11 && unlocked <= 20) {
            baseStep = 2;
        }

        if(unlocked >= 21 && unlocked <= 30) {
            baseStep = 3;
        }

        if(unlocked >= 31 && unlocked <= 40) {
            baseStep = 4;
        }

        if(unlocked >= 41) {
            baseStep = 5;
        }

        // Example: base 10 with 3 unlocked gives 10*4^3 = 640. A price past the int range stays at
        // int.MaxValue.
        cost = (int)System.Math.Min((double)baseCost * Mathf.Pow(3 + baseStep, unlocked), int.MaxValue);
    }

    void UpdateCost() {
        // Runs every frame and enables the button only when it can be afforded.
        costTxt.text = FormatPrice.FormatCost(cost, type);

        if (MC_WanManager.Instance.Current >= cost) {
            button.interactable = true;
            // While the buy tutorial block is showing, an affordable button turns its parent
            // green.
            if(MC_TutorialController.Instance.tutBlocks[2].activeInHierarchy) {
                this.gameObject.transform.parent.gameObject.GetComponent<Image>().color = Color.green;
            }
        }
        else {
            button.interactable = false;
        }
    }

    void UpdateOnZoneUnlock() {
        MC_Managers.Instance.onZoneUnlocked.AddListener(delegate {
            // Each zone unlock multiplies the price by 4 until the next purchase works it out
            // again from baseCost.
            cost = (int)System.Math.Min(cost * 4L, int.MaxValue);
        });
    }
}
