/*
 * Persistent game hub reached through the static instance. Awake builds the player state, currency
 * and garage objects and loads every data list from DataProvider, so other scripts must read them
 * after Awake has run, for example in their Start. Start resets the time scale and clears pending
 * notifications. Pressing Escape saves and quits. Pausing the app saves state and, if fuel is not
 * full, schedules a notification for when the GasBehaviour on this same GameObject will be full.
 * Resuming cancels that notification.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Assets.SimpleAndroidNotifications;
using CodeStage.AntiCheat.ObscuredTypes;
using System;


public class GameManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake. The most recently awakened GameManager always ends up here.
	/// </summary>
	public static GameManager instance = null;
	public StateController stateController;
	public CurrencyController currencyController;
	public PlayerGarageData playerGarageData;

	public System.Collections.ArrayList heroCarsList;
	public System.Collections.ArrayList heroWeaponsList;
	public System.Collections.ArrayList heroArmorsList;
	public System.Collections.ArrayList heroSecondaryWeaponsList;

	public System.Collections.ArrayList enemyBossCarsList;
	public System.Collections.ArrayList enemyStandardCarsList;
	public System.Collections.ArrayList enemyArmedCarsList;
	public System.Collections.ArrayList enemyBonusCarsList;

	public System.Collections.ArrayList powerUpNitrousList;
	public System.Collections.ArrayList powerUpMagneticFieldList;
	public System.Collections.ArrayList powerUpHealList;
	public System.Collections.ArrayList powerUpDamageList;
	public System.Collections.ArrayList powerUpRepList;

	public List<List<SpawnModel>> spawnExclusivePatternList;
	public List<List<SpawnModel>> spawnPatternList;

	public bool gameStart = true;

    public List<Vector2> UIMainWeaponPositionsList;
    public List<Vector2> UISecondaryWeaponPositionsList;

    public GameObject mainHudRef;

    void Awake()
	{
		// Check if instance already exists
		if (instance == null)

			// if not, set instance to this
			instance = this;

		// If instance already exists and it's not this... destroy!
		if (instance != this) 
		{
			// Only the older GameManager component is destroyed here, and this one takes its place
			// as the instance.
			Destroy(instance);
			instance = this;
		}

		// Init Player Data
		stateController = new StateController();
		currencyController = new CurrencyController();
		playerGarageData = new PlayerGarageData();

		// Get Data List
		heroCarsList = DataProvider.GetHeroCarsList();
		heroWeaponsList = DataProvider.GetHeroWeaponsList();
		heroArmorsList = DataProvider.GetHeroArmorsList();
		heroSecondaryWeaponsList = DataProvider.GetHeroSecondaryWeaponsList();

		enemyBossCarsList = DataProvider.GetEnemyBossCarsList();
		enemyStandardCarsList = DataProvider.GetEnemyStandardCarsList();
		enemyArmedCarsList = DataProvider.GetEnemyArmedCarsList();
		enemyBonusCarsList = DataProvider.GetEnemyBonusCarsList();

		powerUpNitrousList = DataProvider.GetHeroPowerUpNitrousList();
		powerUpMagneticFieldList = DataProvider.GetHeroPowerUpMagneticFieldList();
		powerUpHealList = DataProvider.GetHeroPowerUpHealList();
		powerUpDamageList = DataProvider.GetHeroPowerUpDamageList();
		powerUpRepList = DataProvider.GetHeroPowerUpRepList();

		spawnExclusivePatternList = DataProvider.GetExclusiveSpawnPatternList();
		spawnPatternList = DataProvider.GetSpawnPatternList();

        UIMainWeaponPositionsList = DataProvider.GetUIMainWeaponPositionsList();
        UISecondaryWeaponPositionsList = DataProvider.GetUISecondaryWeaponPositionsList();
		
		// Tutorial restart wipes all saved prefs. The flag is written back as false after
		// DeleteAll so this runs once. The player data was built before the wipe, so it is built
		// again from the emptied prefs.
		if (!stateController.isTutorialComplete && ObscuredPrefs.GetBool("INITIATE_TUTORIAL", false))
		{
			ObscuredPrefs.DeleteAll();
			ObscuredPrefs.SetBool("INITIATE_TUTORIAL", false);
			ObscuredPrefs.Save();
			stateController.tutCurrStep = 1;
			stateController = new StateController();
			currencyController = new CurrencyController();
			playerGarageData = new PlayerGarageData();
		}
		
	}

	void Start()
	{
		// Time Scale
		Time.timeScale = 1;

		// Notification
		NotificationManager.CancelAll();
	}


	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// State is saved before quitting so progress is not lost.
			stateController.saveState();
			Application.Quit();
		}
		
	}

	void OnApplicationPause(bool isPaused) {
		if (isPaused)
		{
			stateController.saveState();
			
			NotificationManager.CancelAll();
			if (this.GetComponent<GasBehaviour> ().gasCurrentCount < this.GetComponent<GasBehaviour> ().gasCount) {
				// The time to full is the remaining cooldown plus one full cooldown for each
				// further unit. With 2 of 5 units, 300 s left and a 900 s cooldown: 300 + (4 - 2)
				// × 900 = 2100 s. The cast to int drops fractional seconds.
				NotificationManager.SendWithAppIcon (System.TimeSpan.FromSeconds ((int)(this.GetComponent<GasBehaviour> ().gasCurrentCooldown + (((this.GetComponent<GasBehaviour> ().gasCount -1) - this.GetComponent<GasBehaviour> ().gasCurrentCount) * (this.GetComponent<GasBehaviour> ().gasCooldown)))), "Road Rage: Epic Chase", "*Honk Honk* Your Fuel Tank is Full. Lets Go!", new Color (0.325f, 0.235f, 0.686f), Assets.SimpleAndroidNotifications.NotificationIcon.Star);
			}
		}
		else 
		{
			// On resume the scheduled reminder is cancelled, since the game is running again.
			NotificationManager.CancelAll();
		}
	}
}
