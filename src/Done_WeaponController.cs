/*
 * An enemy weapon that fires bursts of three shots and turns its weapon model toward the hero
 * every frame. It only fires once it is below z = 12, or always if it is tagged EnemyBoss.
 */
using UnityEngine;

public class Done_WeaponController : MonoBehaviour
{
	public GameObject shot;
	public Transform shotSpawn;
	public float fireDelay;
	public float burstDelay;
	public float initialDelay;
	public GameObject weapon;

    public int shotDamage;

    [Header("For Testing")]
	public float currentFireDelay;
	public float currentBurstDelay;

	public AudioClip bulletSFX;
	public GameObject weaponFlash;

	/// <summary>
	/// The number of shots left in the current burst; it is refilled to 3 when the burst delay runs
	/// out.
	/// </summary>
	private float currentFires = 3;

    void Start()
	{
		currentFireDelay = 0;
		currentBurstDelay = burstDelay;
	}

	void Update ()
	{
		initialDelay = Mathf.Max(0, initialDelay - Time.deltaTime);

		if (transform.position.z < 12 || gameObject.tag == "EnemyBoss")
		{
			// The inspector value is overwritten every frame. A gameSpeed of 2 gives 0.2 s between
			// shots.
			fireDelay = 0.1f * References.Instance.gameController.gameSpeed;

			if (currentBurstDelay > 0)
			{
				currentBurstDelay = Mathf.Max(currentBurstDelay - Time.deltaTime, 0);
				if (currentBurstDelay == 0)
				{
					currentFires = 3;
					currentFireDelay = 0;
				}
			}

			currentFireDelay = Mathf.Max(currentFireDelay - Time.deltaTime, 0);
			if (currentFireDelay == 0 && currentFires > 0)
			{
				Fire();
				currentFireDelay = fireDelay;
				currentFires -= 1;
				// The last shot of a burst restarts the burst delay.
				if (currentFires == 0)
				{
					currentBurstDelay = burstDelay;
				}
			}
		}

		if (References.Instance.Hero != null)
		{
			// Atan2 of the offset from the hero to the weapon, converted to degrees, gives the
			// yaw, while the x rotation is fixed at 90.
			weapon.transform.eulerAngles = new Vector3(90, Mathf.Atan2(-References.Instance.Hero.transform.position.x + weapon.transform.position.x, -References.Instance.Hero.transform.position.z + weapon.transform.position.z) * 180 / Mathf.PI, 0);
		}
	}

	void Fire()
	{
		// Shots spawn only past z = 5 and only while the hero exists. The burst counters in Update
		// still tick down even when nothing spawns.
		if (transform.position.z > 5 && References.Instance.Hero != null)
		{
			weaponFlash.GetComponent<ParticleSystem>().Play();
			GameObject shotGO = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
			shotGO.GetComponent<Aimed_Bolt>().speed = 15;
			shotGO.GetComponent<Done_DestroyByContact>().damage = shotDamage; // the car's damage, set by the controller
			GenericHelper.PlayClipGlobalVolume(bulletSFX, 1.0f);
		}
	}
}
