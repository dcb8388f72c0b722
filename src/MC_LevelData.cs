/*
 * Serializable save record for one level: cash, stars, slot arrays and placed units.
 */
using System.Collections.Generic;

[System.Serializable]
public class MC_LevelData
{
    public int level;
    public int cash;
    public int stars;
    public int[] unlockedSlots;
    public int[] cashSlots;
    public List<MC_Unit> units;

    public MC_LevelData(int level)
    {
        this.level = level;
    }
}
