/*
 * Gives the Rigidbody a random angular velocity of magnitude at most tumble, once at Start.
 */
using System;
using UnityEngine;

public class Done_RandomRotator : MonoBehaviour
{
	public float tumble;

	void Start ()
	{
		GetComponent<Rigidbody>().angularVelocity = UnityEngine.Random.insideUnitSphere * tumble;
	}
}
