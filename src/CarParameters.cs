/*
 * Holds a CarModel on a GameObject so other components can read its car data.
 */
using UnityEngine;

public class CarParameters : MonoBehaviour
{
	public CarModel carData;
}
