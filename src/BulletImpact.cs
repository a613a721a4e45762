/*
 * When this object is destroyed, it spawns the impact effect at its position and rotation unless
 * the game has ended.
 */
using UnityEngine;

public class BulletImpact : MonoBehaviour
{
	public GameObject bulletImpactEffect;

	void OnDestroy ()
	{
		if (!References.Instance.gameController.endGame) {
			Instantiate (bulletImpactEffect, transform.position, transform.rotation);
		}
	}
}
