/*
 * Shortens a cost to at most one decimal with an M or K suffix, so 1500 becomes 1.5K.
 */
using System.Globalization;

public static class FormatPrice
{
    public static string FormatCost(long cost, MC_Part.MC_PartType type)
    {
        if (cost >= 1000000)
        {
            return (cost / 1000000f).ToString("0.#", CultureInfo.InvariantCulture) + "M";
        }
        // 999999 gives 1000K, because 999.999 rounds up inside the K branch.
        if (cost >= 1000)
        {
            return (cost / 1000f).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        }
        return cost.ToString(CultureInfo.InvariantCulture);
    }
}
