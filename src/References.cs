/*
 * Awake publishes this component as the static Instance, through which other scripts reach the
 * game controller, hero, camera and HUD objects.
 */
using UnityEngine;

public class References : MonoBehaviour
{
	public static References Instance;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

	public GenericInput genericInput;
	public GameObject Hero;
	public Done_GameController gameController;
	public Camera cameraGO;
    public GameObject playerHpHUD;
    public GameObject enemyBossHpHUD;
}
