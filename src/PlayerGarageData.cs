/*
 * Snapshot of the player's garage, copied from GameManager's state controller at construction;
 * later changes to the state controller do not show up here.
 */
using System;

public class PlayerGarageData
{
    public int unlockedCars;
    public int currentSelectedCar;
    public int[] unlockedWeaponLevels;
    public int[] unlockedArmorLevels;
    public int[] unlockedSecondaryWeaponLevels;
    
    public int powerUpNitrousLevel;
    public int powerUpMagneticFieldLevel;
    public int powerUpHealLevel;
    public int powerUpDamageLevel;
    public int powerUpRepLevel;

    public PlayerGarageData()
    {
        // GameManager.instance and its stateController must exist when this is constructed.
        currentSelectedCar = GameManager.instance.stateController.playerCurrentEquippedCar;
        unlockedCars = GameManager.instance.stateController.playerOwnedCars;
        
        // Each owned-levels string is a colon-separated list of integers, so "3:0:1" becomes [3,
        // 0, 1]. An empty or non-numeric piece makes int.Parse throw, and the constructor fails.
        unlockedWeaponLevels = Array.ConvertAll<string, int>(GameManager.instance.stateController.playerOwnedWeapons.Split(':'), int.Parse);

        unlockedArmorLevels = Array.ConvertAll<string, int>(GameManager.instance.stateController.playerOwnedArmors.Split(':'), int.Parse);

        unlockedSecondaryWeaponLevels = Array.ConvertAll<string, int>(GameManager.instance.stateController.playerOwnedSecondaryWeapons.Split(':'), int.Parse);

        powerUpNitrousLevel = GameManager.instance.stateController.powerUpNitrousLevel;
        powerUpMagneticFieldLevel = GameManager.instance.stateController.powerUpMagneticFieldLevel;
        powerUpHealLevel = GameManager.instance.stateController.powerUpHealLevel;
        powerUpDamageLevel = GameManager.instance.stateController.powerUpDamageLevel;
        powerUpRepLevel = GameManager.instance.stateController.powerUpRepLevel;
    }
}
