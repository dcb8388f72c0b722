/// <summary>
/// Serializable save entry for one placed part: names, upgrades, position and slot.
/// </summary>
[System.Serializable]
public class MC_Unit
{
    public string part;
    public string material;
    public int upgrade1, upgrade2, upgrade3;
    public float posX, posY, posZ;
    public string slot;
}
