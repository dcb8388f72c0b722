/*
 * One shop button tied to a single SH_UpgradeType. On Start it routes clicks to the matching
 * upgrade call on the manager singleton and listens for price updates. It then asks the manager to
 * reload, so its texts fill in.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
public class SH_Upgrade : MonoBehaviour
{
    public SH_UpgradesManager.SH_UpgradeType type;
    public TextMeshProUGUI priceTxt;
    public TextMeshProUGUI levelTxt;
    public Button button;
    private void Awake() 
    {
    }
    private void Start()
    {
        button.onClick.AddListener(DoUpgrade);
        SH_UpgradesManager.Instance.OnPriceUpdated.AddListener(UpdateInfo);
        // Reloading after subscribing lets this slot receive current values; the manager's own
        // load in Awake fired before this listener existed.
        SH_UpgradesManager.Instance.LoadUpgrades();
    }
    private void Update() 
    {
    }
    private void UpdateInfo(SH_UpgradesManager.SH_UpgradeType _type, int price, int level)
    {
        // The event is raised for every upgrade type, so each slot keeps only its own.
        if(_type == type)
        {
            levelTxt.text = level.ToString();
            priceTxt.text = price.ToString();
        }    
    }
    private void DoUpgrade()
    {
        switch(type)
        {
            case SH_UpgradesManager.SH_UpgradeType.StartSize:
            {
                SH_UpgradesManager.Instance.UpgradeStartSize();
                break;
            }
            case SH_UpgradesManager.SH_UpgradeType.MaxSize:
            {
                SH_UpgradesManager.Instance.UpgradeMaxSize();
                break;
            }
            case SH_UpgradesManager.SH_UpgradeType.Income:
            {
                SH_UpgradesManager.Instance.UpgradeIncome();
                break;
            }
        }    
    }
}
