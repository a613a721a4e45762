using UnityEngine;

/// <summary>
/// The yaw and direction are fixed once in Start, so the bolt never re-aims. Because the yaw uses
/// the negated offset, the model faces away from the hero.
/// </summary>
public class Aimed_Bolt : MonoBehaviour {

	public float speed;

	//Analysis variables
	public Vector3 boltDirection;


	// Use this for initialization
	void Start () {
		//Calculating shortest route to the bolt target
		if (References.Instance.Hero == null)
			return;
		
		Vector3 heading =
			References.Instance.Hero.transform.position - transform.position;

		transform.eulerAngles = new Vector3
			(
				0,
				Mathf.Atan2 (
					-(References.Instance.Hero.transform.position.x - transform.position.x),
					-(References.Instance.Hero.transform.position.z - transform.position.z)
				) * 180 / Mathf.PI,
				0
			);

		boltDirection = heading.normalized;
	}
	
	// Update is called once per frame
	void Update () {
		// Velocity is overwritten every frame, so collisions and forces cannot bend the straight
		// path.
		gameObject.GetComponent<Rigidbody>().velocity = boltDirection * speed;
	}
}
