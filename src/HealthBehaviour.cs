/*
 * Keeps hit points between 0 and totalHP, starting full. Once HP is 0, updateHP ignores further
 * changes; a change that brings HP to 0 asks the game controller to kill this object.
 */
using UnityEngine;

public class HealthBehaviour : MonoBehaviour
{
	public int totalHP, currentHP;

	// Use this for initialization
	void Start()
	{
		currentHP = totalHP;
	}

	public void updateHP(int deltaHP)
	{
		if (currentHP == 0) {
			return;
		}
	
		currentHP += deltaHP;

		if (currentHP < 0) {
			currentHP = 0;
		}

		if (currentHP > totalHP) {
			currentHP = totalHP;
		}

		if (currentHP == 0) {
			References.Instance.gameController.KillTarget (gameObject);
		}
	}

	public float percentageHP () 
	{
		return (float)currentHP / (float)totalHP;
	}
}
