/*
 * Keeps a list of the objects now inside this trigger, filtered by this object's own tag: enemies
 * for car spawn areas and explosion radii, and obstacles or enemies for obstacle spawn areas.
 * Enter and exit events add and remove entries, Update drops destroyed ones, and isFree reports
 * whether the area is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColliderState : MonoBehaviour {

    public List<GameObject> foreignCollidersList = new List<GameObject>();
    public int count;

	// Use this for initialization
	void Start () {        
        foreignCollidersList.Clear();
    }
	
	// Update is called once per frame
	void Update () {
        // Objects destroyed while inside never raise OnTriggerExit, so Unity's null comparison for
        // destroyed objects is what removes them here.
        foreignCollidersList.RemoveAll(item => item == null);
        count = foreignCollidersList.Count;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (gameObject.tag == "CarSpawnCollider" && other.tag == "Enemy")
        {
            foreignCollidersList.Add(other.gameObject);
        }
        else if (this.gameObject.tag == "ObstacleSpawnCollider")
        {
            if (other.tag == "Obstacle" || other.tag == "Enemy")
            {
                foreignCollidersList.Add(other.gameObject);
            }
        }
        else if (gameObject.tag == "ExplosionRadius" && other.tag == "Enemy")
        {
            foreignCollidersList.Add(other.gameObject);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (gameObject.tag == "CarSpawnCollider" && other.tag == "Enemy")
        {
            foreignCollidersList.Remove(other.gameObject);
        }
        else if (this.gameObject.tag == "ObstacleSpawnCollider")
        {
            if (other.tag == "Obstacle" || other.tag == "Enemy")
            {
                foreignCollidersList.Remove(other.gameObject);
            }
        }
        else if (gameObject.tag == "ExplosionRadius" && other.tag == "Enemy")
        {
            foreignCollidersList.Remove(other.gameObject);
        }
    }

    /// <summary>
    /// True only when no tracked object remains; between Update calls, a just-destroyed object may
    /// still count as present.
    /// </summary>
    public bool isFree()
    {
        return foreignCollidersList.Count == 0;
    }
}
