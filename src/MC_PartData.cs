/// <summary>
/// Serializable record of a part's name, material name, cash value and three upgrade values.
/// </summary>
[System.Serializable]
public class MC_PartData
{
    public string name;
    public string materialName;
    public int cash;
    public int upgrade1;
    public int upgrade2;
    public int upgrade3;
}
