/*
 * Shows a missile warning marker that fades from yellow toward red over warningTime and slides
 * along x toward the hero while isSeeking is set. After that it spawns a missile at its own x
 * position and destroys itself.
 */
using UnityEngine;

public class MissileWarningBehaviour : MonoBehaviour
{
	public SpriteRenderer sprite;

	private bool isColorChanged = false;

	private float currentTime = 0;

	private float deltaValue = -0.88235295F;

	public bool isSeeking = true;

	public float warningTime = 1.5F;

	private float chaseSpeed = 0.5f;

	// Use this for initialization
	void Start()
	{
		// SpawnMissle runs once after warningTime seconds and ends the warning.
		Invoke ("SpawnMissle", warningTime);
	}

	// Update is called once per frame
	void Update()
	{
		if (!isColorChanged) {
			currentTime += Time.deltaTime;

			// t is normalized 
			var t = currentTime;
			t /= warningTime;

			// f(x)= -0.8823 * x^3 + 1
			float yValue = deltaValue * Mathf.Pow(t, 3) + 1;

			// Green follows a cubic in normalized time, so halfway through it is about 0.89 and
			// the fade speeds up near the end.
			sprite.color = new Color(1, yValue, 0);

			if (t >= 1) {
				isColorChanged = true;
			}
		}

		if (isSeeking && References.Instance.Hero != null) {

			Vector3 vector = References.Instance.Hero.transform.position;
			Vector3 moveVector = new Vector3();

			if (vector.x > transform.position.x) {
				// Each frame's move is capped at chaseSpeed per second and clamped to the hero's
				// x, so the marker does not overshoot.
				moveVector = new Vector3(Mathf.Min(vector.x, transform.position.x + Time.deltaTime * chaseSpeed), transform.position.y, transform.position.z);
				transform.position = moveVector;
			} else if (vector.x < transform.position.x) {
				moveVector = new Vector3(Mathf.Max(vector.x, transform.position.x - Time.deltaTime * chaseSpeed), transform.position.y, transform.position.z);
				transform.position = moveVector;
			}

		}
	}

	void SpawnMissle()
	{
		Object.Instantiate( Resources.Load("Missiles/Missile", typeof(GameObject)) as GameObject, new Vector3(transform.position.x, 0, 20), Quaternion.identity);
		Destroy(this.gameObject);
	}
}
