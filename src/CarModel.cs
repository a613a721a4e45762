/*
 * Plain data record for one car: a prefab name, a car name, base damage, health and score, and
 * three further integers that default to zero when they are not passed.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class CarModel
{
    public string prefabName;
    public string carName;
    public int baseDamage;
    public int baseHealth;
    public int baseScore;
    public int secWeaponUnlockCost;
    public int cashDrop;
    public int requiredRep;

    public CarModel()
    {
    }

    /// <summary>
    /// Passing only the first five arguments leaves secWeaponUnlockCost, cashDrop and requiredRep
    /// at 0.
    /// </summary>
    public CarModel(string prefabName, string carName, int baseDamage, int baseHealth, int baseScore, int secWeaponUnlockCost = 0, int cashDrop = 0, int requiredRep = 0)
    {
        this.prefabName = prefabName;
        this.carName = carName;
        this.baseDamage = baseDamage;
        this.baseHealth = baseHealth;
        this.baseScore = baseScore;
        this.secWeaponUnlockCost = secWeaponUnlockCost;
        this.cashDrop = cashDrop;
        this.requiredRep = requiredRep;
    }
}
