/*
 * Sets the Rigidbody velocity along forward, scaled by speed and the controller's
 * currentGameSpeed, and recomputes it every frame so that changes to either value take effect.
 * Enemies behind z = -1 move twice as fast.
 */
using UnityEngine;

public class Done_Mover : MonoBehaviour
{
	public float speed;
	
	void Start ()
	{
		GetComponent<Rigidbody>().velocity = transform.forward * speed * References.Instance.gameController.currentGameSpeed;
	}

	void Update ()
	{
		if (gameObject.tag == "Enemy") {
			// With speed -3 and game speed 1, an enemy past z = -1 moves at forward times -6
			// instead of -3.
			if (transform.position.z < -1) {
				GetComponent<Rigidbody>().velocity = transform.forward * speed * References.Instance.gameController.currentGameSpeed *2;
			} else {
				GetComponent<Rigidbody>().velocity = transform.forward * speed * References.Instance.gameController.currentGameSpeed;
			}
		} else {
			GetComponent<Rigidbody>().velocity = transform.forward * speed * References.Instance.gameController.currentGameSpeed;
		}
	}

}
