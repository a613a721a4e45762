/*
 * Sets up the player's car from saved garage data and then runs it every frame. Awake reads the
 * selected car, armor, weapon and secondary-weapon models to compute health and damage, and spawns
 * the weapon prefabs. Update uses those prefabs and objects to fire spread volleys while Fire1 is
 * held, and to slow time, dim audio and show an overlay while nothing is touched. FixedUpdate
 * moves the car by touch drag and keeps the car and camera inside fixed ranges. Awake must run
 * before Update, because Update relies on the bullet prefabs and weapon objects that Awake
 * assigns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A rectangle in world X and Z; FixedUpdate clamps the rigidbody's position into it each physics
/// step.
/// </summary>
[Serializable]
public class Done_Boundary 
{
	public float xMin, xMax, zMin, zMax;
}
	
public class Done_PlayerController : MonoBehaviour
{
	public float speed;
	public float tilt;
	public Done_Boundary boundary;
	
	public GameObject shot;
	public Transform shotSpawn;
	public GameObject playerWeapon;
	public GameObject playerSecLeftWeapon;
	public GameObject playerSecRightWeapon;
	public float fireRate;
	/// <summary>
	/// The Time.time before which no new volley can fire; Update moves it forward by fireRate on
	/// each shot.
	/// </summary>
	private float nextFire;

	public int shotSpawnsCount; //number of shots per weapon
	public float shotSpawnOffset = 0.4f; //space between shot spawns
	public int secShotSpawnsCount; //number of shots per weapon
	public int playerCarDamage; //total hero damage
	public int playerSecCarDamage; //total secondary hero damage
	private GameObject playerWeaponGameObject;
	private GameObject secondaryWeaponLeftGameObject;
	private GameObject secondaryWeaponRightGameObject;
	private GameObject playerBullet;
	private GameObject playerSecBullet;
	public GameObject boostEffect;
	public GameObject damageEffect;
	public GameObject repEffect;
	public GameObject magnetEffect;
	public GameObject healEffect;

	public AudioClip playerShotSFX;

	private float xPositionDamping = 50.0f;

	void Awake()
    {
		//Setting up health
		int currentCarBaseHealth = (GameManager.instance.heroCarsList[GameManager.instance.playerGarageData.currentSelectedCar] as CarModel).baseHealth;
		// The armor level stored for the selected car is used directly as an index into
		// heroArmorsList.
		int currentCarArmorLevel = GameManager.instance.playerGarageData.unlockedArmorLevels[GameManager.instance.playerGarageData.currentSelectedCar];
		float currentArmorMultiplier = (GameManager.instance.heroArmorsList[currentCarArmorLevel] as ArmorModel).armorMultiplier;
		// Health is the base health times the armor multiplier, truncated, so 100 * 1.5 gives 150
		// HP.
		gameObject.GetComponent<HealthBehaviour>().totalHP = (int)(currentCarBaseHealth * currentArmorMultiplier);
		
		//Setting up damage and weapons
		int currentCarBaseDamage = (GameManager.instance.heroCarsList[GameManager.instance.playerGarageData.currentSelectedCar] as CarModel).baseDamage;
		int currentWeaponIndex = GameManager.instance.playerGarageData.unlockedWeaponLevels[GameManager.instance.playerGarageData.currentSelectedCar];
		float currentWeaponDamageMultiplier = (GameManager.instance.heroWeaponsList[currentWeaponIndex] as WeaponModel).damageMultiplier;
		// Damage is truncated the same way, so a base of 10 with a multiplier of 1.25 gives 12.
		playerCarDamage = (int)(currentCarBaseDamage * currentWeaponDamageMultiplier);
		shotSpawnsCount = (GameManager.instance.heroWeaponsList[currentWeaponIndex] as WeaponModel).shotSpawnsCount;

		secShotSpawnsCount = 0;
		playerSecCarDamage = 0;
		int currentSecondaryWeaponIndex = GameManager.instance.playerGarageData.unlockedSecondaryWeaponLevels[GameManager.instance.playerGarageData.currentSelectedCar];
		// An index of -1 means no secondary weapon. The secondary counts and damage then stay 0,
		// and both secondary objects stay null, which Update checks before it fires or plays their
		// effects.
		if (currentSecondaryWeaponIndex != -1)
		{
			secShotSpawnsCount = (GameManager.instance.heroSecondaryWeaponsList[currentSecondaryWeaponIndex] as WeaponModel).shotSpawnsCount;
			// The bullet prefab is picked by index modulo 5, so index 7 loads Bolt_2. Weapon
			// levels share five bullet prefabs.
			playerSecBullet = Resources.Load("PlayerBullets/Bolt_" + currentSecondaryWeaponIndex % 5, typeof(GameObject)) as GameObject;
			playerSecCarDamage = (int)(currentCarBaseDamage * (GameManager.instance.heroSecondaryWeaponsList[currentSecondaryWeaponIndex] as WeaponModel).damageMultiplier);
			secondaryWeaponLeftGameObject = Instantiate(Resources.Load("PlayerSecondaryWeapons/Left/Player_Secondary_Weapon_" + currentSecondaryWeaponIndex, typeof(GameObject)) as GameObject, playerSecLeftWeapon.transform.position, Quaternion.identity, transform);
			secondaryWeaponRightGameObject = Instantiate(Resources.Load("PlayerSecondaryWeapons/Right/Player_Secondary_Weapon_" + currentSecondaryWeaponIndex, typeof(GameObject)) as GameObject, playerSecRightWeapon.transform.position, Quaternion.identity, transform);
		}

		// The primary weapon is parented under the playerWeapon anchor, and its local z is then
		// zeroed so it sits at the anchor's depth.
		playerWeaponGameObject = Instantiate(Resources.Load("PlayerWeapons/Player_Weapon_" + currentWeaponIndex, typeof(GameObject)) as GameObject, playerWeapon.transform.position, new Quaternion(0, 0, 0, 0), playerWeapon.transform);
		playerWeaponGameObject.transform.localPosition = new Vector3(playerWeaponGameObject.transform.localPosition.x, playerWeaponGameObject.transform.localPosition.y, 0.0f);
		playerBullet = Resources.Load("PlayerBullets/Bolt_" + currentWeaponIndex % 5, typeof(GameObject)) as GameObject;
	}

	void Update ()
	{
		int totalShotSpawnsCount = shotSpawnsCount;
		// The damage power-up adds one more spawn point per volley; it does not raise the damage
		// of each shot.
		if (References.Instance.gameController.powerUpDamageIsActive)
			totalShotSpawnsCount++;

		// A volley fires while Fire1 is held, at most once every fireRate seconds.
		if (Input.GetButton("Fire1") && Time.time > nextFire)
		{
			//left spawn
			nextFire = Time.time + fireRate;
			// The first bullet sits at the left end of a row centred on shotSpawn. With an offset
			// of 0.4 and 3 spawns, it starts at -0.4, and the loop adds bullets at 0 and +0.4.
			Vector3 shotSpawnsPos = new Vector3(shotSpawnOffset / 2 * (totalShotSpawnsCount - 1) * -1, 0.0f, 0.0f) + shotSpawn.position;
			GameObject shotGO = Instantiate(playerBullet, shotSpawnsPos, shotSpawn.rotation);
			// Every bullet gets its damage set right after it is instantiated, because the
			// prefab's own value is not used.
			shotGO.GetComponent<Done_DestroyByContact>().damage = playerCarDamage; //sets damage from current car damage value
			for (int i = 1; i < totalShotSpawnsCount; i++)
			{
				shotGO = Instantiate(playerBullet, shotSpawnsPos + new Vector3(shotSpawnOffset * i, 0.0f, 0.0f), shotSpawn.rotation);
				shotGO.GetComponent<Done_DestroyByContact>().damage = playerCarDamage; //sets damage from current car damage value
			}

			if (secShotSpawnsCount > 0)
			{
				//left sec weapon
				shotSpawnsPos = new Vector3(shotSpawnOffset / 2 * (secShotSpawnsCount - 1) * -1, 0.0f, 0.0f) + playerSecLeftWeapon.transform.position;
				shotGO = Instantiate(playerSecBullet, shotSpawnsPos, playerSecLeftWeapon.transform.rotation);
				shotGO.GetComponent<Done_DestroyByContact>().damage = playerSecCarDamage; //sets damage from current car damage value
				for (int i = 1; i < secShotSpawnsCount; i++)
				{
					// Left secondary bullets step diagonally, each half an offset further in both
					// x and z. With an offset of 0.4 and 3 spawns, they sit at (-0.4,0),
					// (-0.2,0.2) and (0,0.4) from the left anchor.
					shotGO = Instantiate(playerSecBullet, shotSpawnsPos + new Vector3(shotSpawnOffset * 0.5f * i, 0.0f, shotSpawnOffset * 0.5f * i), playerSecLeftWeapon.transform.rotation);
					shotGO.GetComponent<Done_DestroyByContact>().damage = playerSecCarDamage; //sets damage from current car damage value
				}

				//right sec weapon
				shotSpawnsPos = new Vector3(shotSpawnOffset / 2 * (secShotSpawnsCount - 1), 0.0f, 0.0f) + playerSecRightWeapon.transform.position;
				shotGO = Instantiate(playerSecBullet, shotSpawnsPos, playerSecRightWeapon.transform.rotation);
				shotGO.GetComponent<Done_DestroyByContact>().damage = playerSecCarDamage; //sets damage from current car damage value
				for (int i = 1; i < secShotSpawnsCount; i++)
				{
					// This mirrors the left side. The row starts at +0.4, and subtracting (0.2i,
					// 0, -0.2i) gives (0.2,0.2) and then (0,0.4), so the two sides fan toward each
					// other.
					shotGO = Instantiate(playerSecBullet, shotSpawnsPos - new Vector3(shotSpawnOffset * 0.5f * i, 0.0f, shotSpawnOffset * -0.5f * i), playerSecRightWeapon.transform.rotation);
					shotGO.GetComponent<Done_DestroyByContact>().damage = playerSecCarDamage; //sets damage from current car damage value
				}
			}

			GenericHelper.PlayClipGlobalVolume(playerShotSFX, 0.1f);

			// Each muzzle-flash particle system on the primary weapon is restarted together with
			// its recoil animation.
			List<GameObject> muzzleFlashList = playerWeaponGameObject.GetComponent<WeaponMuzzleFlash>().muzzleFlash;
			foreach (GameObject muzzleFlash in muzzleFlashList)
			{
				playerWeaponGameObject.GetComponent<WeaponMuzzleFlash>().recoilAnimation.Play();
				muzzleFlash.GetComponent<ParticleSystem>().Play();
			}
			// The secondary objects exist only if Awake equipped a secondary weapon.
			if (secondaryWeaponLeftGameObject != null)
			{
				secondaryWeaponLeftGameObject.GetComponent<WeaponMuzzleFlash>().recoilAnimation.Play();
				muzzleFlashList = secondaryWeaponLeftGameObject.GetComponent<WeaponMuzzleFlash>().muzzleFlash;
				foreach (GameObject muzzleFlash in muzzleFlashList)
				{
					muzzleFlash.GetComponent<ParticleSystem>().Play();
				}
			}
			if (secondaryWeaponRightGameObject != null)
			{
				secondaryWeaponRightGameObject.GetComponent<WeaponMuzzleFlash>().recoilAnimation.Play();
				muzzleFlashList = secondaryWeaponRightGameObject.GetComponent<WeaponMuzzleFlash>().muzzleFlash;
				foreach (GameObject muzzleFlash in muzzleFlashList)
				{
					muzzleFlash.GetComponent<ParticleSystem>().Play();
				}
			}
		}

		// During play, lifting all touches fades into a slowed, dimmed pause, and touching again
		// fades back out of it.
		if(GameManager.instance.gameStart && !References.Instance.gameController.endGame)
		{
			if (References.Instance.genericInput.touchCount == 0)
			{
				// Time scale falls 5 per second down to a floor of 0.05. Time.deltaTime is scaled
				// by timeScale, so the fade itself slows as time slows.
				Time.timeScale = Mathf.Max(0.05f, Time.timeScale - Time.deltaTime * 5);

				Color tempOverlayColor = References.Instance.gameController.pauseOverLay.GetComponent<Image>().color;
				// The overlay alpha rises toward 1. The whole color, RGB included, is then copied
				// to the hold-to-play image and text, so all three fade together.
				tempOverlayColor.a = Mathf.Min(1.0f, tempOverlayColor.a + Time.deltaTime * 5);
				References.Instance.gameController.pauseOverLay.GetComponent<Image>().color = tempOverlayColor;
				References.Instance.gameController.holdToPlayText.GetComponent<Image>().color = tempOverlayColor;
				References.Instance.gameController.holdToPlayText.GetComponentInChildren<Text>().color = tempOverlayColor;

				// Music and global volume fall 3 per second, but never below 0.1.
				References.Instance.gameController.GetComponent<AudioSource>().volume = Mathf.Max(0.1f, References.Instance.gameController.GetComponent<AudioSource>().volume - Time.deltaTime * 3);
				References.Instance.gameController.globalVolume = Mathf.Max(0.1f, References.Instance.gameController.globalVolume - Time.deltaTime * 3);
			}
			else
			{
				// Resuming is quicker than pausing: time scale and overlay move at 20 per second,
				// audio at 1.5 per second, each capped at its full value.
				Time.timeScale = Mathf.Min(1.0f, Time.timeScale + Time.deltaTime * 20);

				Color tempOverlayColor = References.Instance.gameController.pauseOverLay.GetComponent<Image>().color;
				tempOverlayColor.a = Mathf.Max(0.0f, tempOverlayColor.a - Time.deltaTime * 20);
				References.Instance.gameController.pauseOverLay.GetComponent<Image>().color = tempOverlayColor;
				References.Instance.gameController.holdToPlayText.GetComponent<Image>().color = tempOverlayColor;
				References.Instance.gameController.holdToPlayText.GetComponentInChildren<Text>().color = tempOverlayColor;

				References.Instance.gameController.GetComponent<AudioSource>().volume = Mathf.Min(1.0f, References.Instance.gameController.GetComponent<AudioSource>().volume + Time.deltaTime * 1.5f);
				References.Instance.gameController.globalVolume = Mathf.Min(1.0f, References.Instance.gameController.globalVolume + Time.deltaTime * 1.5f);
			}
		}
	}
		
	void FixedUpdate ()
	{
		// Only the first touch counts, and only in its Moved phase. Its pixel delta is divided by
		// pixels-per-unit to turn it into world units along x.
		if (References.Instance.genericInput.touchCount != 0)
		{
			MyInput[] touches = References.Instance.genericInput.touches;
			if (touches[0].phase == TouchPhase.Moved)
			{
				transform.position = new Vector3(transform.position.x+ touches[0].deltaPosition.x/GenericHelper.PixelsPerUnit(Camera.main), transform.position.y, transform.position.z);
				// The camera follows at 15% of the car's x, so a car at x = 4 puts the camera at
				// 0.6.
				Camera.main.transform.position = new Vector3(transform.position.x * 0.15f, Camera.main.transform.position.y, Camera.main.transform.position.z);
			}
		}

		// The rigidbody is clamped into the boundary after the move, and y is always forced to 0.
		GetComponent<Rigidbody>().position = new Vector3
		(
			Mathf.Clamp (GetComponent<Rigidbody>().position.x, boundary.xMin, boundary.xMax), 
			0.0f, 
			Mathf.Clamp (GetComponent<Rigidbody>().position.z, boundary.zMin, boundary.zMax)
		);
		// The camera's x is kept within ±1.2 however far the car goes.
		Camera.main.transform.position = new Vector3(Mathf.Clamp(Camera.main.transform.position.x, -1.2f, 1.2f), Camera.main.transform.position.y, Camera.main.transform.position.z);
	}

	/// <summary>
	/// Hides the pause overlay when the car is destroyed, so the overlay does not stay on screen
	/// after the car is gone.
	/// </summary>
	void OnDestroy ()
	{
		if (References.Instance.gameController.pauseOverLay != null)
		{
			References.Instance.gameController.pauseOverLay.SetActive(false);
		}
	}
}
