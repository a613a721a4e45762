/*
 * Handles trigger contacts by checking this object's tag first and then the other collider's tag.
 * A Boundary destroys whatever enters it, and player shots damage enemies. Enemy shots, enemies,
 * obstacles and missiles damage the player unless the nitrous power-up is active on the game
 * controller. All damage goes through HealthBehaviour.updateHP as a negative amount. Player damage
 * also goes through DamagePlayer, which first flashes the damage overlay. Update also spins two
 * optional roadblock lights.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Done_DestroyByContact : MonoBehaviour
{
    public GameObject explosion;
    public GameObject playerExplosion;
    public GameObject explosionRadius;
    public GameObject roadBlock;
    public GameObject roadBlockLightLeft;
    public GameObject roadBlockLightRight;
    private Done_GameController gameController;
    public int damage;
    private Color damageColor;

    void Start ()
    {
        // If the lookup fails, only a log message is written and the field stays null.
        GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent <Done_GameController>();
        }
        if (gameController == null)
        {
            Debug.Log ("Cannot find 'GameController' script");
        }

        if (roadBlockLightLeft != null) {
            // Each light starts at a random angle between 0 and 125 degrees, so the two lights are
            // out of step.
            roadBlockLightLeft.transform.localEulerAngles = new Vector3(90f, 0f, UnityEngine.Random.Range(0f, 125f));
        }

        if (roadBlockLightRight != null) {
            roadBlockLightRight.transform.localEulerAngles = new Vector3(90f, 0f, UnityEngine.Random.Range(0f, 125f));
        }
    }

    void Update ()
    {
        if (roadBlockLightLeft != null) {
            roadBlockLightLeft.transform.localEulerAngles += new Vector3 (0, 0, Time.deltaTime * 360f);
        }

        if (roadBlockLightRight != null) {
            // The left light turns at 360 degrees per second and the right one at 360/1.3, about
            // 277, so they drift apart.
            roadBlockLightRight.transform.localEulerAngles += new Vector3 (0, 0, Time.deltaTime * 360f / 1.3f);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Boundary and BG colliders are ignored whatever this object is, so a Boundary never
        // destroys another boundary or the background.
        if (other.tag == "Boundary" || other.tag == "BG")
        {
            return;
        }

        if (gameObject.tag == "Boundary")
        {
            Destroy(other.gameObject);
        }
        else if(gameObject.tag == "PlayerShot")
        {
            if (other.tag == "Enemy" || other.tag == "EnemyBoss") {

                other.GetComponent<HealthBehaviour> ().updateHP (-damage);

                Destroy(gameObject);

            }
        }
        else if (gameObject.tag == "EnemyShot")
        {
            if(other.tag == "Player")
            {
                // While nitrous is active the player takes no damage, but the shot is still
                // destroyed.
                if (!References.Instance.gameController.powerUpNitrousIsActive)
                {
                    DamagePlayer(other, -damage);
                }

                Destroy(gameObject);
            }

        }
        else if (gameObject.tag == "Enemy")
        {
            if(other.tag == "Player")
            {
                if (!References.Instance.gameController.powerUpNitrousIsActive)
                {
                    DamagePlayer(other, -damage);
                }

                // Passes the enemy's own full current HP as the negative change, which brings its
                // HP to zero.
                gameObject.GetComponent<HealthBehaviour> ().updateHP (-gameObject.GetComponent<HealthBehaviour> ().currentHP);
            }
            else if (other.tag == "Enemy")
            {
                // An enemy that touches another enemy ahead of it (greater z, and past z = -1)
                // sets that enemy's speed to min(-1, own speed + 1). An own speed of -5 gives -4.
                // An own speed of -1.5 gives -0.5, which is clamped to -1.
                if (other.transform.position.z > -1) {
                    if (other.transform.position.z > transform.position.z) {
                        other.GetComponent<Done_Mover>().speed = Mathf.Min (-1, this.GetComponent<Done_Mover>().speed + 1);
                    }
                }
            }
            else if (other.tag == "Obstacle")
            {
                // A very large negative amount is used so that any HP drops to zero or below.
                gameObject.GetComponent<HealthBehaviour> ().updateHP (-100000000);
            }
        }
        else if (gameObject.tag == "Obstacle")
        {
            if (other.tag == "Player")
            {
                if (!References.Instance.gameController.powerUpNitrousIsActive)
                {
                    DamagePlayer(other, -100000000);
                }

                // The roadblock is hidden whether or not nitrous prevented the damage.
                roadBlock.SetActive (false);
            }
        }
        else if (gameObject.tag == "Missile") 
        {
            if (other.tag == "Player") 
            {
                if (!References.Instance.gameController.powerUpNitrousIsActive)
                {
                    DamagePlayer(other, -100000000);
                }

                Destroy (gameObject);

                // The missile is destroyed together with its parent object, which must exist.
                Destroy (transform.parent.gameObject);
            }
        }
    }

    /// <summary>
    /// Sets the overlay image's alpha to 1 and keeps its RGB, then applies the damage amount, which
    /// is already negative.
    /// </summary>
    void DamagePlayer (Collider PlayerCar, int damage)
    {
        damageColor = References.Instance.gameController.damageOverlay.GetComponent<Image>().color;
        damageColor.a = 1f;
        References.Instance.gameController.damageOverlay.GetComponent<Image>().color = damageColor;
        PlayerCar.GetComponent<HealthBehaviour> ().updateHP (damage);
    }
}
