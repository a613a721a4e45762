/*
 * Handles a pickup during play: cash and gem pickups spin, any pickup is pulled toward the hero
 * while the magnet power-up is active, and touching the player applies the effect chosen by the
 * object's tag before the pickup is destroyed. Cash and gem amounts are added to the game
 * controller's run totals. Power-up pickups set a duration read from the GameManager list entry
 * indexed by the player's level for that power-up. Heal pickups restore a percentage of the hero's
 * total HP.
 */
using UnityEngine;
using System.Collections;

public class CollectableBehaviour : MonoBehaviour {

	public int collectableValue = 1; 

	private Vector3 m_EulerAngleVelocity;

	// Use this for initialization
	void Start()
	{
		// A pickup that spawns at z 0 or lower is applied at once using the hero's collider, so it
		// does not wait for a trigger contact.
		if (transform.position.z <= 0 && References.Instance.Hero != null)
		{
			CollidewithPlayer(References.Instance.Hero.GetComponent<Collider> ());
		}

		// The spin is a random whole yaw rate from -500 up to 499 degrees per second, and
		// FixedUpdate applies it only to cash, bonus cash and gem tags.
		m_EulerAngleVelocity = new Vector3(0, Random.Range(-500,500), 0);
	}

	// Update is called once per frame
	void FixedUpdate () {
		
		// track player if magnetic powerup is active
		if (References.Instance.Hero != null && References.Instance.gameController.powerUpMagnetIsActive) {

			Vector3 direction = (References.Instance.Hero.transform.position - gameObject.transform.position);

			float dist = direction.magnitude;

			// Within 7 units the pickup is aimed straight at the hero and gains 1 unit per second
			// each physics step, so a speed of 3 becomes 4 on the next step.
			if (dist <= 7.0F) {

				Rigidbody rb = gameObject.GetComponent<Rigidbody> ();
				rb.velocity = direction.normalized * (rb.velocity.magnitude + 1.0F);
			}
		}

		if (gameObject.tag == "Collectable_Cash" ||
		    gameObject.tag == "Collectable_Bonus_Cash" ||
		    gameObject.tag == "Collectable_Gem") {
			Quaternion deltaRotation = Quaternion.Euler (m_EulerAngleVelocity * Time.deltaTime);
			GetComponent<Rigidbody> ().MoveRotation (GetComponent<Rigidbody> ().rotation * deltaRotation);

		}
	}

	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Player") {
			CollidewithPlayer (other);
		}
	}

	void CollidewithPlayer(Collider other) {

		switch (gameObject.tag) {
			case "Collectable_Cash" : 
				int collectable_value = collectableValue;
				// Double cash doubles the value. Bonus cash below uses five times the value, or
				// ten times with double cash, so a value of 1 gives 5 or 10.
				if (GameManager.instance.stateController.isDoubleCashAcquired) {
					collectable_value = collectableValue * 2;
				}
				References.Instance.gameController.currentGameplayCash += 1 * collectable_value;
				GenericHelper.PlaySoundGlobalVolume ("SFX/GameplaySFX/CollectableCashSFX",1.0f,1.0f);

			break;

			case "Collectable_Gem":
				References.Instance.gameController.currentGameplayGems += 1 * collectableValue;
				GenericHelper.PlaySoundGlobalVolume ("SFX/GameplaySFX/CollectableGemSFX",1.0f,1.0f);

			break;

			case "Collectable_Damage":
				References.Instance.gameController.powerUpDamageDuration = (GameManager.instance.powerUpDamageList [GameManager.instance.playerGarageData.powerUpDamageLevel] as PowerupModel).duration;
				GenericHelper.PlaySoundGlobalVolume ("SFX/GameplaySFX/CollectableWeaponSFX",1.0f,1.0f);

			break;
			case "Collectable_Nitrous":
				References.Instance.gameController.powerUpNitrousDuration = (GameManager.instance.powerUpNitrousList [GameManager.instance.playerGarageData.powerUpNitrousLevel] as PowerupModel).duration;
				GenericHelper.PlaySoundGlobalVolume ("SFX/GameplaySFX/CollectableNitrousSFX",1.0f,1.0f);

			break;
			case "Collectable_Magnetic":
				References.Instance.gameController.powerUpMagnetDuration = (GameManager.instance.powerUpMagneticFieldList [GameManager.instance.playerGarageData.powerUpMagneticFieldLevel] as PowerupModel).duration;
				GenericHelper.PlaySoundGlobalVolume ("SFX/GameplaySFX/CollectableMagnetSFX",1.0f,1.0f);

			break;
			case "Collectable_Heal":
				// healValue is a percentage of totalHP: 20 with a totalHP of 150 gives (int)30 HP,
				// which updateHP then clamps to totalHP.
				References.Instance.Hero.GetComponent<HealthBehaviour>().updateHP((int)((GameManager.instance.powerUpHealList [GameManager.instance.playerGarageData.powerUpHealLevel] as PowerupModel).healValue * References.Instance.Hero.GetComponent<HealthBehaviour>().totalHP / 100f));
				
				if (References.Instance.Hero != null) {
					References.Instance.Hero.GetComponent<Done_PlayerController>().healEffect.SetActive(true);
					References.Instance.Hero.GetComponent<Done_PlayerController>().healEffect.GetComponent<ParticleSystem>().Play();
					GenericHelper.PlaySoundGlobalVolume ("SFX/GameplaySFX/CollectableHealSFX",1.0f,1.0f);
				}
				
			break;
			case "Collectable_Rep":
				GenericHelper.PlaySoundGlobalVolume ("SFX/GameplaySFX/CollectableRepSFX",1.0f,1.0f);
				References.Instance.gameController.powerUpRepDuration = (GameManager.instance.powerUpRepList [GameManager.instance.playerGarageData.powerUpRepLevel] as PowerupModel).duration; 

			break;
			case "Collectable_Bonus_Cash":
				GenericHelper.PlaySoundGlobalVolume ("SFX/GameplaySFX/CollectableCashSFX",1.0f,1.0f);
				collectable_value = collectableValue * 5;
				if (GameManager.instance.stateController.isDoubleCashAcquired) {
					collectable_value = collectableValue * 10;
				}
				References.Instance.gameController.currentGameplayCash += 1 * collectable_value;
			break;
			case "Collectable_Bonus_Heal": 

				
				if (References.Instance.Hero != null) {
					References.Instance.Hero.GetComponent<Done_PlayerController>().healEffect.SetActive(true);
					References.Instance.Hero.GetComponent<Done_PlayerController>().healEffect.GetComponent<ParticleSystem>().Play();
					GenericHelper.PlaySoundGlobalVolume ("SFX/GameplaySFX/CollectableHealSFX",1.0f,1.0f);
				}
				
				// Bonus heal gives three times the ordinary heal amount, and that amount is
				// truncated to an int before it is tripled.
				References.Instance.Hero.GetComponent<HealthBehaviour>().updateHP((int)((GameManager.instance.powerUpHealList [GameManager.instance.playerGarageData.powerUpHealLevel] as PowerupModel).healValue * References.Instance.Hero.GetComponent<HealthBehaviour>().totalHP / 100f) * 3);
			break; 
		}

		// Every tag, including tags no case matches, ends with the pickup destroyed.
		Object.Destroy (gameObject);
	}

	public void downBlyat(){
		gameObject.GetComponent<Rigidbody>().velocity = Vector3.down * 5.0f;
	}

	/// <summary>
	/// Keeps the entries of targetObjects whose local position lies within range of origin's local
	/// position, collecting them in a new list while leaving the input list as it was.
	/// </summary>
	public static ArrayList GetEnemiesInProxmity(GameObject origin,ArrayList targetObjects,float range){
		
		ArrayList targetFiltered = new ArrayList ();
		
		foreach (GameObject target in targetObjects) {
			Transform t = target.transform;
			if(Vector3.Distance(origin.transform.localPosition,t.localPosition) <= range){
				targetFiltered.Add(t.gameObject);
			}
		}
		
		return targetFiltered;
	}
}
