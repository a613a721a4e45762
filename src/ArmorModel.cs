/// <summary>
/// Plain data record for one armour level; cost holds one price per car index.
/// </summary>
public class ArmorModel
{
    public float armorMultiplier;
    public int[] cost;

    public ArmorModel(float armorMultiplier, int[] cost)
    {
        this.armorMultiplier = armorMultiplier;
        this.cost = cost;
    }
}
