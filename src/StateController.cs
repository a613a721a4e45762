/*
 * Loads and saves the player's progress through ObscuredPrefs. The constructor copies the values
 * that the currency, garage and gas controllers take at start-up into public fields, with
 * first-launch defaults. saveState later refreshes those fields from the live controllers and
 * writes them all back. The properties skip the fields and read or write their key on every
 * access, and only saveState calls ObscuredPrefs.Save.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Saved player state over ObscuredPrefs. Values other controllers copy at start-up are read once
/// here and written back by saveState(); the rest read and write their key directly.
/// </summary>
public class StateController {
	public int currentCurrencyCash;
	public int currentCurrencyGems;
	public int playerOwnedCars;
	public int playerCurrentEquippedCar;
	public string playerOwnedWeapons;
	public string playerOwnedArmors;
	public string playerOwnedSecondaryWeapons;

	public int powerUpNitrousLevel;
	public int powerUpMagneticFieldLevel;
	public int powerUpHealLevel;
	public int powerUpDamageLevel;
	public int powerUpRepLevel;

	public int gasCurrentCount;
	public float gasCurrentCooldown;
	public long lastQuitTime;

	/// <summary>
	/// Defaults seen on a first launch are one owned car, car 0 equipped, five gas and zero
	/// currency and power-up levels.
	/// </summary>
	public StateController() {
		currentCurrencyCash = ObscuredPrefs.GetInt(BBConstants.CURRENT_CURRENCY_CASH, 0);
		currentCurrencyGems = ObscuredPrefs.GetInt(BBConstants.CURRENT_CURRENCY_GEMS, 0);
		playerOwnedCars = ObscuredPrefs.GetInt(BBConstants.PLAYER_OWNED_CARS, 1);
		playerCurrentEquippedCar = ObscuredPrefs.GetInt(BBConstants.PLAYER_CURRENT_EQUIPPED_CAR, 0);

		// One entry per car (15), joined with ':'.
		playerOwnedWeapons = ObscuredPrefs.GetString(BBConstants.PLAYER_OWNED_WEAPONS, RepeatForCars("0"));
		// Armours start at level 0 for every car, while secondary weapons below start at -1 for
		// every car.
		playerOwnedArmors = ObscuredPrefs.GetString(BBConstants.PLAYER_OWNED_ARMORS, RepeatForCars("0"));
		playerOwnedSecondaryWeapons = ObscuredPrefs.GetString(BBConstants.PLAYER_OWNED_SECONDARY_WEAPONS, RepeatForCars("-1"));

		powerUpNitrousLevel = ObscuredPrefs.GetInt(BBConstants.POWER_UP_NITROUS_LEVEL, 0);
		powerUpMagneticFieldLevel = ObscuredPrefs.GetInt(BBConstants.POWER_UP_MAGNETIC_FIELD_LEVEL, 0);
		powerUpHealLevel = ObscuredPrefs.GetInt(BBConstants.POWER_UP_HEAL_LEVEL, 0);
		powerUpDamageLevel = ObscuredPrefs.GetInt(BBConstants.POWER_UP_DAMAGE_LEVEL, 0);
		powerUpRepLevel = ObscuredPrefs.GetInt(BBConstants.POWER_UP_REP_LEVEL, 0);

		gasCurrentCount = ObscuredPrefs.GetInt(BBConstants.GAS_CURRENT_COUNT, 5);
		gasCurrentCooldown = ObscuredPrefs.GetFloat(BBConstants.GAS_CURRENT_COOLDOWN, 0);
		// With no saved quit time the default is now, so a first launch sees no time passed since
		// quitting.
		lastQuitTime = ObscuredPrefs.GetLong(BBConstants.LAST_QUIT_TIME, GenericHelper.ElapsedTime());
	}

	/// <summary>
	/// Builds the per-car default string by starting with one copy and adding fourteen ":value"
	/// pieces, so "0" becomes "0:0:…:0" with fifteen entries and fourteen colons. The count is
	/// fixed here and must match the number of cars the garage splits this string into.
	/// </summary>
	static string RepeatForCars(string value) {
		string result = value;
		for (int i = 1; i < 15; i++) {
			result += ":" + value;
		}
		return result;
	}

	public int currentGameLevel {
		get { return ObscuredPrefs.GetInt(BBConstants.CURRENT_GAME_LEVEL, 1); }
		set { ObscuredPrefs.SetInt(BBConstants.CURRENT_GAME_LEVEL, value); }
	}

	public int playerLevelProgress {
		get { return ObscuredPrefs.GetInt(BBConstants.CURRENT_PLAYER_PROGRESS_XP, 0); }
		set { ObscuredPrefs.SetInt(BBConstants.CURRENT_PLAYER_PROGRESS_XP, value); }
	}

	public int playerHighScore {
		get { return ObscuredPrefs.GetInt(BBConstants.PLAYER_HIGH_SCORE, 0); }
		set { ObscuredPrefs.SetInt(BBConstants.PLAYER_HIGH_SCORE, value); }
	}

	/// <summary>
	/// Moving past the last step (11) marks the tutorial complete.
	/// </summary>
	public int tutCurrStep {
		get { return ObscuredPrefs.GetInt(BBConstants.TUTORIAL_CURRENT_STEP, 1); }
		set {
			ObscuredPrefs.SetInt(BBConstants.TUTORIAL_CURRENT_STEP, value);
			// Stepping from 11 to 12 sets the flag. Nothing clears it, so it stays true even if
			// the step is set lower later.
			if (value > 11) {
				// This key is a literal, not a BBConstants entry, and isTutorialComplete must read
				// the same string.
				ObscuredPrefs.SetBool("IS_TUTORIAL_COMPLETE", true);
			}
		}
	}

	/// <summary>
	/// Read-only here: tutCurrStep's setter is the only writer in this class.
	/// </summary>
	public bool isTutorialComplete {
		get { return ObscuredPrefs.GetBool("IS_TUTORIAL_COMPLETE", false); }
	}

	public string playerName {
		get { return ObscuredPrefs.GetString(BBConstants.PLAYER_NAME, string.Empty); }
		set { ObscuredPrefs.SetString(BBConstants.PLAYER_NAME, value); }
	}

	public bool isPlayerNameSet {
		get { return ObscuredPrefs.GetBool(BBConstants.PLAYER_NAME_SET, false); }
		set { ObscuredPrefs.SetBool(BBConstants.PLAYER_NAME_SET, value); }
	}

	public bool isGasGifted {
		get { return ObscuredPrefs.GetBool(BBConstants.GAS_GIFT, false); }
		set { ObscuredPrefs.SetBool(BBConstants.GAS_GIFT, value); }
	}

	/// <summary>
	/// No setter in this class, so this flag is only read here.
	/// </summary>
	public bool isDoubleCashAcquired {
		get { return ObscuredPrefs.GetBool(BBConstants.IS_DOUBLE_CASH_ACQUIRED, false); }
	}

	/// <summary>
	/// Copies what the currency, garage and gas hold now, stamps the quit time and writes it all.
	/// </summary>
	public void saveState() {
		// Requires GameManager.instance with both controllers and a GasBehaviour on the same
		// object. GetComponent gives null without one, and reading gas below then throws.
		CurrencyController currency = GameManager.instance.currencyController;
		PlayerGarageData garage = GameManager.instance.playerGarageData;
		GasBehaviour gas = GameManager.instance.GetComponent<GasBehaviour>();

		// The fields are overwritten from the live controllers, so after start-up the controllers,
		// not these fields, hold the true values.
		currentCurrencyCash = currency.cash;
		currentCurrencyGems = currency.gems;
		playerOwnedCars = garage.unlockedCars;
		playerCurrentEquippedCar = garage.currentSelectedCar;
		// Joining with ':' yields the same format as the constructor's defaults, one entry per
		// level in the garage's list.
		playerOwnedWeapons = string.Join(":", garage.unlockedWeaponLevels);
		playerOwnedArmors = string.Join(":", garage.unlockedArmorLevels);
		playerOwnedSecondaryWeapons = string.Join(":", garage.unlockedSecondaryWeaponLevels);
		powerUpNitrousLevel = garage.powerUpNitrousLevel;
		powerUpMagneticFieldLevel = garage.powerUpMagneticFieldLevel;
		powerUpHealLevel = garage.powerUpHealLevel;
		powerUpDamageLevel = garage.powerUpDamageLevel;
		powerUpRepLevel = garage.powerUpRepLevel;
		gasCurrentCount = gas.gasCurrentCount;
		gasCurrentCooldown = gas.gasCurrentCooldown;
		// The quit time is stamped on every save, not just on quitting.
		lastQuitTime = GenericHelper.ElapsedTime();

		ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_CASH, currentCurrencyCash);
		ObscuredPrefs.SetInt(BBConstants.CURRENT_CURRENCY_GEMS, currentCurrencyGems);
		ObscuredPrefs.SetInt(BBConstants.PLAYER_OWNED_CARS, playerOwnedCars);
		ObscuredPrefs.SetInt(BBConstants.PLAYER_CURRENT_EQUIPPED_CAR, playerCurrentEquippedCar);
		ObscuredPrefs.SetString(BBConstants.PLAYER_OWNED_WEAPONS, playerOwnedWeapons);
		ObscuredPrefs.SetString(BBConstants.PLAYER_OWNED_ARMORS, playerOwnedArmors);
		ObscuredPrefs.SetString(BBConstants.PLAYER_OWNED_SECONDARY_WEAPONS, playerOwnedSecondaryWeapons);
		ObscuredPrefs.SetInt(BBConstants.POWER_UP_NITROUS_LEVEL, powerUpNitrousLevel);
		ObscuredPrefs.SetInt(BBConstants.POWER_UP_MAGNETIC_FIELD_LEVEL, powerUpMagneticFieldLevel);
		ObscuredPrefs.SetInt(BBConstants.POWER_UP_HEAL_LEVEL, powerUpHealLevel);
		ObscuredPrefs.SetInt(BBConstants.POWER_UP_DAMAGE_LEVEL, powerUpDamageLevel);
		ObscuredPrefs.SetInt(BBConstants.POWER_UP_REP_LEVEL, powerUpRepLevel);
		ObscuredPrefs.SetInt(BBConstants.GAS_CURRENT_COUNT, gasCurrentCount);
		ObscuredPrefs.SetFloat(BBConstants.GAS_CURRENT_COOLDOWN, gasCurrentCooldown);
		ObscuredPrefs.SetLong(BBConstants.LAST_QUIT_TIME, lastQuitTime);
		// The only Save call in this class, so property writes made elsewhere reach storage only
		// once this runs.
		ObscuredPrefs.Save();
	}
}
