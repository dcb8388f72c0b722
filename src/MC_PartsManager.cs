/*
 * Awake loads the active scene's save through MC_SaveGame and unpacks it into Inspector-visible
 * fields. Cash, stars and slot arrays are copied straight across. Each unit's material, slot and
 * three upgrades go into parallel arrays, so index i of every load array describes the same saved
 * unit. Without a save file it stops early, leaving those fields untouched.
 */
using System.Collections.Generic;
using UnityEngine;

public class MC_PartsManager : MonoBehaviour
{
    public static MC_PartsManager Instance;

    public int money;
    public int stars;
    public bool gameIsLoaded;
    public bool canTutorial;
    public int[] unlockedSlots = new int[20];
    public int[] slotCash = new int[20];
    public MC_PartMaterial[] materials;

    [Header("Loaded Save")]
    public string loadPath;
    public int loadedCash;
    public string[] loadPartMats;
    public string[] loadSlots;
    public int[] loadUpgrade1, loadUpgrade2, loadUpgrade3;
    public int[] loadUnlockedSlots;
    public int[] loadCashSlots;
    public static int loadMoney, loadStars;

    void Awake()
    {
        Instance = this;

        MC_LevelData data = MC_SaveGame.Load();
        // loadPath is set only when a save was read, so null marks a start without a save.
        loadPath = data != null ? MC_SaveGame.SavePath() : null;
        if (data == null)
            return;

        // loadMoney and loadStars are static and skipped when no save exists, so they can still
        // hold an earlier load's values.
        loadedCash = loadMoney = data.cash;
        loadStars = data.stars;
        loadUnlockedSlots = data.unlockedSlots;
        loadCashSlots = data.cashSlots;

        List<MC_Unit> units = data.units;
        loadPartMats = new string[units.Count];
        loadSlots = new string[units.Count];
        loadUpgrade1 = new int[units.Count];
        loadUpgrade2 = new int[units.Count];
        loadUpgrade3 = new int[units.Count];
        for (int i = 0; i < units.Count; i++)
        {
            loadPartMats[i] = units[i].material;
            loadSlots[i] = units[i].slot;
            loadUpgrade1[i] = units[i].upgrade1;
            loadUpgrade2[i] = units[i].upgrade2;
            loadUpgrade3[i] = units[i].upgrade3;
        }
    }

    [System.Serializable]
    public class MC_PartMaterial
    {
        public string name;
        public string matName;
    }
}
