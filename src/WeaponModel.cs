/// <summary>
/// Plain data record for one weapon; cost holds one price per car index.
/// </summary>
public class WeaponModel
{
    public string prefabName;
    public string boltName;
    public float damageMultiplier;
    public int shotSpawnsCount;
    public int[] cost;

    public WeaponModel(string prefabName, string boltName, float damageMultiplier, int shotSpawnsCount, int[] cost)
    {
        this.prefabName = prefabName;
        this.boltName = boltName;
        this.damageMultiplier = damageMultiplier;
        this.shotSpawnsCount = shotSpawnsCount;
        this.cost = cost;
    }
}
