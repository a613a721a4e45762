/*
 * Destroys any collider that leaves this trigger, and also its parent unless the collider is
 * tagged ExplosionRadius.
 */
using UnityEngine;

public class Done_DestroyByBoundary : MonoBehaviour
{
	void OnTriggerExit (Collider other) 
	{
		if (other.tag != "ExplosionRadius" && other.transform.parent != null) 
		{
			Destroy (other.transform.parent.gameObject);
		}
		Destroy (other.gameObject);	
	}
}
