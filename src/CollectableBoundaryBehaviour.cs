/*
 * When an object whose tag contains "Collectable_" enters this trigger, its x velocity is
 * reversed, which sends it back sideways.
 */
using System;
using UnityEngine;

public class CollectableBoundaryBehaviour : MonoBehaviour
{
	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Contains ("Collectable_")) {

			Vector3 v = other.GetComponent<Rigidbody>().velocity;
			other.GetComponent<Rigidbody>().velocity = new Vector3(v.x * -1, v.y, v.z);
		}
	}
}
