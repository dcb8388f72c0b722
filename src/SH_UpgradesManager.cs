/*
 * A scene-persistent singleton holds three upgrade levels saved in PlayerPrefs and charges money
 * for each step. Each Upgrade method checks the level cap, pays through Spend, then increments and
 * saves the level. It then broadcasts the next price and shown level through OnPriceUpdated, and
 * the size upgrades also raise their Action with the new level. LoadUpgrades rereads all levels
 * and rebroadcasts every slot, so UI that subscribes later can call it again.
 */
using UnityEngine;
using UnityEngine.Events;
public class SH_UpgradesManager : MonoBehaviour
{
    public enum SH_UpgradeType
    {
        StartSize,
        MaxSize,
        Income
    }
    [Header("Settings")]
    public int MaxUpgradeLevel = 10;
    private const int BaseUpgradeCost = 200; // Taban fiyat

    public int startSizeLevel;
    public int maxSizeLevel;
    public int incomeLevel;
    public UnityEvent<SH_UpgradeType, int,int> OnPriceUpdated = new UnityEvent<SH_UpgradeType,int, int>();
    public System.Action OnSensitivityUpgrade;
    public System.Action<int> OnStartSizeUpgrade;
    public System.Action<int> OnMaxSizeUpgrade;
    public int[] TableStartSize;
    // Singleton
    public static SH_UpgradesManager Instance { get; private set; }

    private void Awake()
    {

        // The first instance survives scene loads; later copies destroy themselves, so Instance
        // keeps pointing at the first.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            LoadUpgrades();
        }
        else
        {
            Destroy(this.gameObject);  // Sahnede başka bir örnek varsa bunu kaldır
        }
    }
    private void Start()
    {
        ApplyUpgrades();
    }
    // Başlangıç Boyutunu Artır
    public void UpgradeStartSize()
    {
        // With MaxUpgradeLevel 10, stored levels run from 0 to 10.
        if (startSizeLevel >= MaxUpgradeLevel)
        {
            Debug.Log("Başlangıç boyutu zaten maksimuma ulaşmış!");
            return;
        }
        // Spend prices the step at the current level + 1, the same price that was last broadcast
        // for this slot.
        if (!Spend(startSizeLevel))
            return;
        // Pre-increment saves the new level; the broadcast then shows one above it, e.g. stored
        // level 1 displays as 2 with the price Cost(2).
        PlayerPrefs.SetInt("StartSizeLevel", ++startSizeLevel);
        UpdateSlotInfo(SH_UpgradeType.StartSize, CalculateUpgradeCost(startSizeLevel + 1), startSizeLevel + 1);
        OnStartSizeUpgrade?.Invoke(startSizeLevel);
    }

    // Maksimum Boyutu Artır
    public void UpgradeMaxSize()
    {
        if (maxSizeLevel >= MaxUpgradeLevel)
        {
            Debug.Log("Maksimum boyut zaten maksimuma ulaşmış!");
            return;
        }
        if (!Spend(maxSizeLevel))
            return;
        PlayerPrefs.SetInt("MaxSizeLevel", ++maxSizeLevel);
        UpdateSlotInfo(SH_UpgradeType.MaxSize, CalculateUpgradeCost(maxSizeLevel + 1), maxSizeLevel + 1);
        OnMaxSizeUpgrade?.Invoke(maxSizeLevel);
    }

    // Gelir Miktarını Artır
    public void UpgradeIncome()
    {
        if (incomeLevel >= MaxUpgradeLevel)
        {
            Debug.Log("Gelir zaten maksimuma ulaşmış!");
            return;
        }
        if (!Spend(incomeLevel))
            return;
        PlayerPrefs.SetInt("IncomeLevel", ++incomeLevel);
        UpdateSlotInfo(SH_UpgradeType.Income, CalculateUpgradeCost(incomeLevel + 1), incomeLevel + 1);
    }
    #region Utils
    public void LoadUpgrades()
    {
        startSizeLevel = PlayerPrefs.GetInt("StartSizeLevel", 0);
        UpdateSlotInfo(SH_UpgradeType.StartSize, CalculateUpgradeCost(startSizeLevel + 1), startSizeLevel+1);
        maxSizeLevel = PlayerPrefs.GetInt("MaxSizeLevel", 0);
        UpdateSlotInfo(SH_UpgradeType.MaxSize, CalculateUpgradeCost(maxSizeLevel + 1), maxSizeLevel + 1);
        incomeLevel = PlayerPrefs.GetInt("IncomeLevel", 0);
        UpdateSlotInfo(SH_UpgradeType.Income, CalculateUpgradeCost(incomeLevel + 1), incomeLevel + 1);
    }
    // Upgrade maliyetini hesaplama
    private int CalculateUpgradeCost(int currentLevel)
    {
        // BaseUpgradeCost / 10 is 20, and the inner division is integer. Level 1 costs 2*20 + (2 +
        // 0)*20 = 80, level 2 costs 120, and level 3 costs 80 + (4 + 1)*20 = 180.
        return ((currentLevel + 1) * (BaseUpgradeCost / 10)) + ((currentLevel + 1 + (int)(currentLevel/1.5f) / 2) * (BaseUpgradeCost / 10));
    }
    private bool Spend(int currentLevel)
    {
        int price = CalculateUpgradeCost(currentLevel + 1);
        // The balance is read from GameManager and deducted through CurrencyHandler with a
        // negative amount; a balance equal to the price is enough.
        if (GameManager.Instance.money < price)
        {
            Debug.Log("Yeterli para yok!");
            return false;
        }
        CurrencyHandler.instance.AddMoney(-price);
        return true;
    }
    private void UpdateSlotInfo(SH_UpgradeType type, int price, int level)
    {
        OnPriceUpdated?.Invoke(type, price, level);
    }

    private void ApplyUpgrades()
    {
        // Level 3 gives a multiplier of 1.3.
        float startSizeMultiplier = 1 + (startSizeLevel * 0.1f); // Örneğin, her seviye için %10 artış
        float maxSizeMultiplier = 1 + (maxSizeLevel * 0.1f); // Maksimum boyut için benzer çarpan
        float incomeMultiplier = 1 + (incomeLevel * 0.1f); // Gelir için artış
    }
    #endregion
}
