/*
 * Runs one race of a lane-based car shooter. Start spawns the player car and starts two
 * coroutines. SpawnWaves fills free lanes with enemy cars or dynamic patterns, chosen by weighted
 * random draws, until the score reaches the boss's required rep; it then spawns the boss and
 * stops. Update ramps game speed and spawn density with elapsed time, ticks power-up timers and
 * adds score. When gameOver is set by a boss kill or by a death without a continue, Update calls
 * overTheGame once to bank rewards and save; the restart flag it sets makes the next tap leave for
 * the main scene. KillTarget is the entry point for any car that dies, and it branches on the
 * target's tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Holoville.HOTween;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Advertisements;

public class Done_GameController : MonoBehaviour
{

    /// <summary>
    /// Shown by GotoMainScene during the one-second wait before the main scene starts loading.
    /// </summary>
    public GameObject loadScreen;
    public GameObject[] enemies;
    public GameObject[] obstacleSpawnPatterns;
    public GameObject[] enemySpawnPatterns;
    /// <summary>
    /// SpawnMiscellaneous picks entries 0 to 2 by index, so this array needs at least three trees.
    /// </summary>
    public GameObject[] TreesGameObjects;
    /// <summary>
    /// Prefab instantiated once in Start as spawnObj. Its SpawnDynamicPatternBehaviour flags
    /// (isSpawning, isSpawningExclusive, patternOccupiedLanes) decide when plain waves may run and
    /// which lanes they may use.
    /// </summary>
    public GameObject spawnDynamicObj;

    /// <summary>
    /// Overwritten on every wave pass by Random.Range(enemyMinCount, enemyMaxCount), whose int
    /// upper bound is exclusive: limits 7 and 9 give 7 or 8.
    /// </summary>
    public int enemyCount;
    public float spawnWait;
    public float startWait;
    /// <summary>
    /// Set to 0.75 at the start of every wave pass, so its inspector value is not used once waves
    /// begin.
    /// </summary>
    public float waveWait;

    /// <summary>
    /// Lane spawn points, each with a ColliderState. Their order must match patternOccupiedLanes,
    /// and index 2 also gives the boss's x position, so the list needs at least three lanes.
    /// </summary>
    public List<GameObject> carColliders;
    /// <summary>
    /// Scratch list that is cleared and refilled from carColliders for each enemy. Lanes are
    /// removed from it as they are found busy.
    /// </summary>
    private List<GameObject> carCollidersCpy;
    public List<GameObject> obstacleColliders;

    public GameObject leftTopPanel;
    public GameObject rightTopPanel;
    public GameObject leftRepIcon;
    public GameObject rightRepIcon;
    public Text playerNameText;
    public Text bossNameText;
    public Text scoreText;
    public Text targetText;
    public Text versusText;
    public Text currentGameplayCashText;
    public Text fpsText;
    public List<GameObject> bossCars;

    public bool gameOver;
    private bool restart;
    public bool playerDead;

    /// <summary>
    /// Rep earned this race. AddScore caps it at the boss's requiredRep, and reaching that cap is
    /// what spawns the boss.
    /// </summary>
    public float score;
    private float deltaScore;
    /// <summary>
    /// Grows by scaled Time.deltaTime, so it stops while the death panel holds timeScale at 0. It
    /// drives the difficulty tiers and the enemy health ramp.
    /// </summary>
    public float gameTime = 0;

    public GameObject playerDeadPanel;
    public GameObject gameplayProgressPanel;

    /// <summary>
    /// currentGameSpeed follows gameSpeed by gameSpeedDelta per frame, not per second, and it
    /// scales both the background scroll and score gain.
    /// </summary>
    public float currentGameSpeed,gameSpeed, gameSpeedDelta = 0.01f;
    public GameObject currencyPanel;
    public GameObject playerCarPosition;

    public int currentGameplayRep = 0;
    public int currentGameplayCash = 0;
    public int currentGameplayGems = 0;
    /// <summary>
    /// Copied from the state controller in Start. Through Mathf.Min(level - 1, count - 1) it picks
    /// the boss: level 1 gives index 0, and any level past the list's end gives the last boss.
    /// </summary>
    public int currentGameLevel;

    public Done_BGScroller backgroundScript;


//Powerups Start
    public float powerUpNitrousDuration = 0.0f;
    /// <summary>
    /// Each power-up has a countdown in seconds that Update decrements, and its IsActive flag
    /// mirrors whether the countdown is above zero.
    /// </summary>
    public bool powerUpNitrousIsActive = false;
    /// <summary>
    /// Added to gameSpeed every frame the boost runs. While the race lasts, the tier block has
    /// reset gameSpeed earlier in the same frame, so at the 1.5 tier the target becomes 3.0.
    /// </summary>
    private float nitrousGameSpeed = 1.5f;
    /// <summary>
    /// Larger easing step used while boosting and afterwards while currentGameSpeed is still above
    /// the target, so slowing down from the boost is quick too.
    /// </summary>
    private float nitrousGameSpeedDelta = 0.1f;

    public float powerUpRepDuration = 0.0f;
    /// <summary>
    /// Score multiplier: 2 while the rep power-up runs, otherwise 1.
    /// </summary>
    public int powerUpRepValue = 1;
    public float powerUpDamageDuration = 0.0f;
    public bool powerUpDamageIsActive = false;

    public float powerUpMagnetDuration = 0.0f;
    public bool powerUpMagnetIsActive = false;

    private GameObject spawnObj;

    public GameObject pauseOverLay;
    public GameObject damageOverlay;
    bool isNitrousAdded = false;

    /// <summary>
    /// Per-second score factor taken from the selected car's CarModel in Start.
    /// </summary>
    private int carBaseScore = 1;
    public float globalVolume = 1f;

    /// <summary>
    /// Gem price of a continue. ContinueGame adds continueGems + 1 to it each time, so the price
    /// goes 1, 3, 7, 15.
    /// </summary>
    public int continueGems = 1;
    /// <summary>
    /// Set to 1 when the boss spawns and to 2 when the boss is killed.
    /// </summary>
    public int bossStatus; //0-boss not active 1-boss match started 2-boss match won

    public GameObject holdToPlayText;

    /// <summary>
    /// When true, Update neither freezes time nor shows the death panel, though playerDead can
    /// still be set.
    /// </summary>
    public bool noContinue;

    // Use this for initialization
    void Awake()
    {
        // Asks the platform for 60 frames per second.
        Application.targetFrameRate = 60;
        // Created in Awake so it already exists when SpawnWaves, started from Start, first clears
        // it.
        carCollidersCpy = new List<GameObject>();
    }

    void Start()
    {
        // timeScale persists across scene loads, so it is set back to 1 here.
        Time.timeScale = 1;

        currentGameLevel = GameManager.instance.stateController.currentGameLevel;
        gameOver = false;
        restart = false;

        score = 0;
        gameTime = 0;
        // UpdateScore looks up the boss itself, so it works here even though enemyBossCar is only
        // assigned further down.
        UpdateScore();
        // Both coroutines run until their first yield at once. SpawnWaves first waits startWait,
        // so enemyBossCar is set by the time the coroutine reads it.
        StartCoroutine(SpawnWaves());
        StartCoroutine(SpawnMiscellaneous());

        /***Player Spawn***/
        // The prefab is found by the selected car index, so each index needs a matching
        // "PlayerCars/PlayerCar_<n>" resource. The Quaternion(0,0,0,0) is not a valid rotation,
        // which is why the next line sets the rotation explicitly.
        GameObject hero = Instantiate(Resources.Load("PlayerCars/PlayerCar_" + GameManager.instance.playerGarageData.currentSelectedCar, typeof(GameObject)) as GameObject, new Vector3(playerCarPosition.transform.position.x, 0, playerCarPosition.transform.position.z), new Quaternion(0, 0, 0, 0));
        hero.transform.localEulerAngles = new Vector3(90, 0, 0);
        References.Instance.Hero = hero;//singleton reference

        //Health Hud
        References.Instance.playerHpHUD.GetComponent<HPBarHandler>().healthBehaviour = hero.GetComponent<HealthBehaviour>();

        // heroCarsList is indexed by the selected car, the same index used to load the player
        // prefab.
        carBaseScore = (GameManager.instance.heroCarsList [GameManager.instance.playerGarageData.currentSelectedCar] as CarModel).baseScore;
        // Uses the same clamped index as the boss prefab in SpawnWaves and the lookup in
        // UpdateScore: with five bosses, level 9 gives index 4.
        enemyBossCar = GameManager.instance.enemyBossCarsList [Mathf.Min(currentGameLevel - 1, GameManager.instance.enemyBossCarsList.Count - 1)] as CarModel;
        gameSpeed = 1;
        currentGameSpeed = 1;
        spawnObj = Instantiate(spawnDynamicObj, Vector3.zero, Quaternion.identity);
        playerNameText.text = GameManager.instance.stateController.playerName;
        bossNameText.text = enemyBossCar.carName;
    }

    /// <summary>
    /// Samples per second: the FPS figure is recomputed about every quarter second.
    /// </summary>
    private float updateRate = 4.0f;
    private CarModel enemyBossCar;
    private int frameCount = 0;
    private float dt = 0.0f;
    private float fps = 0.0f;
    /// <summary>
    /// Set once, when the boss spawns. It blanks the score texts and keeps the boss from spawning
    /// twice.
    /// </summary>
    private bool bossSpawn = false;

    void Update()
    {
        // Counts frames until more than 0.25 s has passed. For example, 16 frames in 0.26 s gives
        // 61.5, shown as 61. dt uses scaled time, so the reading freezes while timeScale is 0.
        frameCount++;
        dt += Time.deltaTime;
        if (dt > 1.0 / updateRate)
        {
            fps = frameCount / dt;
            frameCount = 0;
            dt = 0.0f;
        }
        fpsText.text = (int)fps + "";

        // restart is set only by overTheGame, so this branch runs after the results panel is up.
        if (restart)
        {
            if (References.Instance.genericInput.touchCount > 0
                && References.Instance.genericInput.touches[0].phase == TouchPhase.Began)
            {
                restart = false; // one tap leaves; another before the load must not count the race again
                Time.timeScale = 1;

                // The race count survives in ObscuredPrefs. On the third exit (stored 2 becomes 3)
                // it resets to 0, and the exit leads to a car gift if only one car is unlocked,
                // otherwise to a rating request if none has been shown, otherwise to the ad popup.
                int raceCount = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("RaceCount", 0);
                raceCount++;
                if (raceCount == 3)
                {
                    if (GameManager.instance.playerGarageData.unlockedCars == 1)
                    {
                        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RaceCount", 0);
                          CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("CarGift", true);
                            GotoMainScene();
                    }
                    else if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("RatingShown", false) == false)
                    {
                        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RaceCount", 0);
                        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AskForRating", true);
                            GotoMainScene();
                    }
                    else
                    {
                        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RaceCount", 0);
                        // The results panel is hidden so only the popup shows. The popup calls
                        // back by method name, so renaming GotoMainScene breaks this path.
                        gameplayProgressPanel.SetActive(false);
                        GameObject watchAdToEarnPopupInstace = Instantiate(Resources.Load("UI/WatchAdToEarnPopup", typeof(GameObject)) as GameObject, GameManager.instance.mainHudRef.GetComponent<RectTransform>());
                        WatchAdToEarnScript watchAdToEarnScript = watchAdToEarnPopupInstace.GetComponent<WatchAdToEarnScript>();
                        watchAdToEarnScript.callbackObject = this;
                        watchAdToEarnScript.callbackMethod = "GotoMainScene";
                    }
                }
                else
                {
                    // Any exit other than the third just stores the incremented count and leaves.
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RaceCount", raceCount);
                        GotoMainScene();
                }


            }
        }

        // A tap on the death panel, off its continue button, declines the continue. gameOver then
        // makes the SpawnWaves loop, or the Update fallback below, end the run.
        if (playerDead)
        {
            // Touches inside the continue button's rect are left to that button.
            if (References.Instance.genericInput.touchCount > 0
               && References.Instance.genericInput.touches[0].phase == TouchPhase.Began
               && !RectTransformUtility.RectangleContainsScreenPoint(playerDeadPanel.GetComponent<PlayerDeadView>().continueButton.GetComponent<RectTransform>(), References.Instance.genericInput.touches[0].position))
            {
                playerDead = false;
                playerDeadPanel.SetActive(false);
                gameOver = true;
            }
        }

        // Scaled time, so the difficulty clock pauses with the death panel.
        gameTime += Time.deltaTime;

        // DIFFICULTY SYSTEM Start
        if (!gameOver)
        {
            // Tiers by seconds survived. Under 10: speed 1 with the field defaults, 3 to 6 cars
            // and 0.4 to 0.6 s gaps. Under 20: speed 1.2, 7 or 8 cars. Under 40: speed 1.5, 8 or 9
            // cars. Under 60: speed 2, 12 to 14 cars, 0.2 to 0.3 s gaps. After 60: speed 2.5, 12
            // to 16 cars.
            if (gameTime < 10)
            {
                gameSpeed = 1;
            }
            else if (gameTime < 20)
            {
                spawnWaitMin = 0.4f;
                spawnWaitMax = 0.6f;
                enemyMinCount = 7;
                enemyMaxCount = 9;
                gameSpeed = 1.2f;
            }
            else if (gameTime < 40)
            {
                gameSpeed = 1.5f;
                enemyMinCount = 8;
                enemyMaxCount = 10;
                spawnWaitMin = 0.4f;
                spawnWaitMax = 0.6f;
            }
            else if (gameTime < 60)
            {
                gameSpeed = 2.0f;
                enemyMinCount = 12;
                enemyMaxCount = 15;
                spawnWaitMin = 0.2f;
                spawnWaitMax = 0.3f;
            }
            else
            {
                enemyMinCount = 12;
                enemyMaxCount = 17;
                spawnWaitMin = 0.2f;
                spawnWaitMax = 0.3f;
                gameSpeed = 2.5f;
            }


            // Reset to the base step every frame, before the nitrous block may raise it.
            gameSpeedDelta = 0.01f;
        }
        // DIFFICULTY SYSTEM End

        if (playerDead && !noContinue)
        {
            // Runs every frame while dead. timeScale 0 halts WaitForSeconds in the spawn
            // coroutines and every timer here that uses Time.deltaTime. The button label shows the
            // current gem price.
            Time.timeScale = 0;
            playerDeadPanel.SetActive(true);
            playerDeadPanel.GetComponent<PlayerDeadView>().continueButton.GetComponentInChildren<Text>().text = continueGems + "";
        }


        // Power Ups Duration and Effects Start
        if (powerUpNitrousDuration > 0.0f)
        {

            // The camera zooms out by one unit per second of boost, up to 12, so about two seconds
            // takes it from 10 to 12. It zooms back to 10 the same way afterwards.
            if (Camera.main.orthographicSize < 12)
            {
                Camera.main.orthographicSize += Time.deltaTime;
            }
            powerUpNitrousIsActive=true;
            powerUpNitrousDuration -= Time.deltaTime;
            gameSpeed += nitrousGameSpeed;
            if (References.Instance.Hero!=null)
            {
                References.Instance.Hero.GetComponent<Done_PlayerController>().boostEffect.SetActive(true);
            }
            gameSpeedDelta = nitrousGameSpeedDelta;
        }
        else
        {
            if (References.Instance.Hero!=null)
            {
                References.Instance.Hero.GetComponent<Done_PlayerController>().boostEffect.SetActive(false);
            }
            if (Camera.main.orthographicSize > 10)
            {
                Camera.main.orthographicSize -= Time.deltaTime;
            }
            powerUpNitrousIsActive=false;
            // Right after a boost, currentGameSpeed is above the target, so the 0.1 step is kept:
            // going from 3.0 back to 1.5 takes 15 frames.
            if (currentGameSpeed > gameSpeed)
            {
                gameSpeedDelta = nitrousGameSpeedDelta;
            }else{
                gameSpeedDelta = 0.01f;
            }
        }

        // Eases one step per frame and is clamped so it never overshoots: going from 1.0 to 1.2
        // with 0.01 takes 20 frames.
        if (currentGameSpeed != gameSpeed)
        {
            if (currentGameSpeed > gameSpeed)
            {
                currentGameSpeed = Mathf.Max(currentGameSpeed - gameSpeedDelta, gameSpeed);

            }
            else
            {
                currentGameSpeed = Mathf.Min(currentGameSpeed + gameSpeedDelta, gameSpeed);
            }

        }


        // While the rep power-up runs, score gain doubles through powerUpRepValue in the
        // deltaScore formula.
        if (powerUpRepDuration > 0.0f)
        {
            powerUpRepDuration -= Time.deltaTime;
            powerUpRepValue = 2;
            
            if (References.Instance.Hero!=null)
            {
                References.Instance.Hero.GetComponent<Done_PlayerController>().repEffect.SetActive(true);
            }
        }
        else
        {
            powerUpRepValue = 1;
            if (References.Instance.Hero!=null)
            {
                References.Instance.Hero.GetComponent<Done_PlayerController>().repEffect.SetActive(false);
            }
        }

        if (powerUpDamageDuration > 0)
        {
            powerUpDamageIsActive = true;
            powerUpDamageDuration -= Time.deltaTime;
            if (References.Instance.Hero!=null)
            {
                References.Instance.Hero.GetComponent<Done_PlayerController>().damageEffect.SetActive(true);
            }
        }
        else
        {
            powerUpDamageIsActive = false;
            if (References.Instance.Hero!=null)
            {
                References.Instance.Hero.GetComponent<Done_PlayerController>().damageEffect.SetActive(false);
            }
        }

        if (powerUpMagnetDuration > 0)
        {
            powerUpMagnetIsActive = true;
            powerUpMagnetDuration -= Time.deltaTime;
            if (References.Instance.Hero!=null)
            {
                References.Instance.Hero.GetComponent<Done_PlayerController>().magnetEffect.SetActive(true);
            }
        }
        else
        {
            powerUpMagnetIsActive = false;
            if (References.Instance.Hero!=null)
            {
                References.Instance.Hero.GetComponent<Done_PlayerController>().magnetEffect.SetActive(false);
            }
        }

        // Speed 1.5, frame time 1/60 s, base score 2 and rep multiplier 2 give 0.1 per frame, or 6
        // per second.
        deltaScore = currentGameSpeed * Time.deltaTime * carBaseScore * powerUpRepValue;

        // Once gameOver is set, score stops. endGame, set inside overTheGame, makes sure the
        // end-of-race work runs only once.
        if (!gameOver)
        {
            AddScore (deltaScore);
        } else if (!endGame)
        {
            overTheGame();
        }
        // The background scrolls at the eased speed with its sign reversed.
        backgroundScript.scrollSpeed = currentGameSpeed * -1;
        // Power Ups Duration and Effects End
        currentGameplayCashText.text = currentGameplayCash.ToString ();

        if (!GetComponent<AudioSource>().isPlaying)
        {
            // The int overload excludes its upper bound, so tracks GameplayMusic_3 to _5 are
            // picked each time the clip ends.
            GetComponent<AudioSource>().clip = Resources.Load("Music/GameplayMusic_" + UnityEngine.Random.RandomRange(3, 6)) as AudioClip;
            GetComponent<AudioSource>().Play();
        }
    }

 
    /// <summary>
    /// Waits startWait, then loops until endGame, idling frame by frame until GameManager reports
    /// gameStart. Each pass either spawns the boss and exits, spawns a plain wave of enemyCount
    /// cars one at a time, or loads a dynamic pattern. It then waits waveWait and ends if gameOver
    /// is set.
    /// </summary>
    IEnumerator SpawnWaves()
    {
        yield return new WaitForSeconds(startWait);

        int currLane = 1;
        Transform freeSpawnPoint = null;

        // Weights by index, as the branches below read the draws. Pattern choice: 0 is a plain
        // wave. Enemy type: 0 bonus car, 1 standard, 2 armed, 3 missile warning. Bonus car:
        // health, cash, explosion. Enemy level: 0 follows the player's car tier, 1 is random.
        List<int> obstaclePatternSpawnChance = new List<int>{ 60, 40 };
        List<int> enemyTypeSpawnChance = new List<int>{ 6, 87, 6, 1 };
        List<int> enemyBonusCarTypeSpawnChance = new List<int>{ 30, 30, 40 };
        List<int> differentLevelEnemySpawnChance = new List<int>{ 80, 20 };

        // Stops two pattern passes in a row from loading a second pattern. It is cleared again
        // once a car spawns.
        bool isLastSpawnPattern = false;

        while (!endGame)
        {
            if (GameManager.instance.gameStart)
            {
                enemyCount = UnityEngine.Random.Range(enemyMinCount, enemyMaxCount);
                waveWait = 0.75f;

                // AddScore caps score exactly at requiredRep, so the boss spawns on the first pass
                // after the cap is reached. Its HP is baseHealth × the player's shot spawn count:
                // 500 × 3 gives 1500.
                if (score >= enemyBossCar.requiredRep && !bossSpawn)
                {
                    bossSpawn = true;
                    GameObject bossEnemy = Instantiate(Resources.Load("EnemyCars/BossCars/BossCar_" + Mathf.Min(currentGameLevel - 1, GameManager.instance.enemyBossCarsList.Count - 1), typeof(GameObject)) as GameObject, new Vector3(carColliders[2].transform.position.x, 1, 20), Quaternion.identity);
                    //HEALTH
                    int weaponsLevel = GameManager.instance.playerGarageData.unlockedWeaponLevels[GameManager.instance.playerGarageData.currentSelectedCar];
                    int shotSpawnsCount = (GameManager.instance.heroWeaponsList[weaponsLevel] as WeaponModel).shotSpawnsCount;
                    int bossHealth = enemyBossCar.baseHealth * shotSpawnsCount;
                    
                    bossEnemy.GetComponent<HealthBehaviour>().totalHP = bossHealth;
                    bossEnemy.GetComponent<HealthBehaviour>().currentHP = bossHealth;
                    References.Instance.enemyBossHpHUD.GetComponent<HPBarHandler>().healthBehaviour = bossEnemy.GetComponent<HealthBehaviour>();
                    bossEnemy.GetComponent<Done_WeaponController>().shotDamage = enemyBossCar.baseDamage;//Damage

                    // The versus text starts fully transparent at ten times its size and tweens to
                    // opaque at normal size over one second, while both top panels and name labels
                    // slide into place.
                    Color tempColor = versusText.color;
                    tempColor.a = 0f;
                    versusText.color = tempColor;
                    versusText.GetComponent<RectTransform>().localScale = new Vector3(10, 10, 10);
                    versusText.gameObject.SetActive(true);
                    HOTween.To(versusText, 1, new TweenParms().Prop("color", new Color(tempColor.r, tempColor.g, tempColor.b, 1.0f)));
                    HOTween.To(versusText.GetComponent<RectTransform>(), 1, new TweenParms().Prop("localScale", Vector3.one));
                    HOTween.To(leftTopPanel.GetComponent<RectTransform>(), 1, new TweenParms().Prop("anchoredPosition", new Vector2(0, 17)));
                    HOTween.To(rightTopPanel.GetComponent<RectTransform>(), 1, new TweenParms().Prop("anchoredPosition", new Vector2(0, 17)));
                    HOTween.To(playerNameText.GetComponent<RectTransform>(), 1, new TweenParms().Prop("anchoredPosition", new Vector2(0, -20)));
                    HOTween.To(playerNameText, 1, new TweenParms().Prop("color", Color.white));
                    HOTween.To(bossNameText.GetComponent<RectTransform>(), 1, new TweenParms().Prop("anchoredPosition", new Vector2(0, -20)));
                    HOTween.To(bossNameText, 1, new TweenParms().Prop("color", Color.white));
                    currencyPanel.SetActive(false);
                    leftRepIcon.SetActive(false);
                    rightRepIcon.SetActive(false);
                    bossStatus = 1; //boss match started!
                    // Ends the coroutine, so no more waves spawn during the boss fight. From here
                    // gameOver is handled only by Update.
                    break; //break the while (!endGame)   
                }

                // The first 15 seconds are always plain waves. After that, a plain wave needs draw
                // 0 (weight 60 of 100) and no exclusive pattern running.
                if (gameTime < 15 || (GenericHelper.DistributionBasedRandom(obstaclePatternSpawnChance) == 0 && !spawnObj.GetComponent<SpawnDynamicPatternBehaviour>().isSpawningExclusive))
                {
                    for (int i = 0; i < enemyCount; i++)
                    {
                        // For each car the candidate lanes are refilled. A random candidate is
                        // taken and dropped if busy or held by a pattern, until one is free or
                        // none are left.
                        carCollidersCpy.Clear();
                        foreach (GameObject obj in carColliders)
                        {
                            carCollidersCpy.Add(obj);
                        }

                        bool laneFound = false;
                        while (!laneFound && carCollidersCpy.Count != 0)
                        {
                            currLane = UnityEngine.Random.Range(0, carCollidersCpy.Count);

                            // currLane indexes the shrinking copy; patternOccupiedLanes is indexed
                            // by the lane's place in carColliders.
                            if (carCollidersCpy[currLane].GetComponent<ColliderState>().isFree() && !spawnObj.GetComponent<SpawnDynamicPatternBehaviour>().patternOccupiedLanes[carColliders.IndexOf(carCollidersCpy[currLane])])
                            {
                                freeSpawnPoint = carCollidersCpy[currLane].transform;
                                laneFound = true;
                            }
                            else
                            {
                                carCollidersCpy.RemoveAt(currLane);
                            }
                        }

                        if (laneFound)
                        {

                            // Cars appear at z 20, beyond the far end of the road. A missile
                            // warning is placed at z 0 instead.
                            Vector3 spawnPosition = new Vector3(freeSpawnPoint.position.x, 0, 20);
                            Quaternion spawnRotation = Quaternion.identity;

                            GameObject enemy = null;

                            int spawnChance = GenericHelper.DistributionBasedRandom(enemyTypeSpawnChance);

                            if (spawnChance == 3)
                            {
                                spawnPosition = new Vector3(freeSpawnPoint.position.x, 0, 0);
                                Instantiate(Resources.Load("Missiles/MissileWarning", typeof(GameObject)) as GameObject, spawnPosition, spawnRotation);
                            }
                            else
                            {
                                int carType = 0;
                                int differentLevelEnemy = GenericHelper.DistributionBasedRandom(differentLevelEnemySpawnChance);
                                if (differentLevelEnemy == 0)
                                {
                                    // Selected car 7 gives enemy type 2. The random branch picks 0
                                    // to 4, so prefabs EnemyCar_0 to _4 must exist in both the
                                    // Standard and Armed folders.
                                    carType = GameManager.instance.playerGarageData.currentSelectedCar / 3;
                                }
                                else
                                {
                                    carType = UnityEngine.Random.Range(0, 5);
                                }
                                if (spawnChance == 0)
                                {
                                    int bonusEnemyCar = GenericHelper.DistributionBasedRandom(enemyBonusCarTypeSpawnChance);

                                    if (bonusEnemyCar == 0)
                                    {                
                                        enemy = Instantiate(Resources.Load("EnemyCars/BonusCars/EnemyHealthCar", typeof(GameObject)) as GameObject, spawnPosition, spawnRotation);
                                        enemy.GetComponent<CarParameters>().carData = GameManager.instance.enemyBonusCarsList[0] as CarModel;
                                    }
                                    else if (bonusEnemyCar == 1)
                                    {
                                        enemy = Instantiate(Resources.Load("EnemyCars/BonusCars/EnemyCashCar", typeof(GameObject)) as GameObject, spawnPosition, spawnRotation);
                                        enemy.GetComponent<CarParameters>().carData = GameManager.instance.enemyBonusCarsList[1] as CarModel;
                                    }
                                    else if (bonusEnemyCar == 2)
                                    {
                                        enemy = Instantiate(Resources.Load("EnemyCars/BonusCars/EnemyExplosionCar", typeof(GameObject)) as GameObject, spawnPosition, spawnRotation);
                                        enemy.GetComponent<CarParameters>().carData = GameManager.instance.enemyBonusCarsList[2] as CarModel;
                                    }
                                }
                                else if (spawnChance == 1)
                                {
                                    enemy = Instantiate(Resources.Load("EnemyCars/StandardCars/EnemyCar_" + carType, typeof(GameObject)) as GameObject, spawnPosition, spawnRotation);
                                    // carData is chosen by the selected car index, not by carType,
                                    // so stats follow the player's car while the prefab's look may
                                    // differ.
                                    enemy.GetComponent<CarParameters>().carData = GameManager.instance.enemyStandardCarsList[GameManager.instance.playerGarageData.currentSelectedCar] as CarModel;
                                  
                                    Done_Mover enemyMover = enemy.GetComponent<Done_Mover>();
                                    enemyMover.speed = UnityEngine.Random.Range(-4f, -5f);

                                }
                                else if (spawnChance == 2)
                                {
                                    enemy = Instantiate(Resources.Load("EnemyCars/ArmedCars/EnemyCar_" + carType, typeof(GameObject)) as GameObject, spawnPosition, spawnRotation);
                                    enemy.GetComponent<CarParameters>().carData = GameManager.instance.enemyArmedCarsList[GameManager.instance.playerGarageData.currentSelectedCar] as CarModel;
                                    enemy.GetComponent<Done_WeaponController>().shotDamage = enemy.GetComponent<CarParameters>().carData.baseDamage;
                                    Done_Mover enemyMover = enemy.GetComponent<Done_Mover>();
                                    enemyMover.speed = UnityEngine.Random.Range(-4f, -5f);
                                }

                                int weaponsLevel = GameManager.instance.playerGarageData.unlockedWeaponLevels[GameManager.instance.playerGarageData.currentSelectedCar];
                                int shotSpawnsCount = (GameManager.instance.heroWeaponsList[weaponsLevel] as WeaponModel).shotSpawnsCount;
                                int enemyHealth = enemy.GetComponent<CarParameters>().carData.baseHealth;

                                // HP ramps linearly from the car's base toward shotSpawnsCount ×
                                // 2000 over maxTime seconds, and Lerp clamps past the end. With 2
                                // shot spawns and weapon level 3: the cap is 4000 and maxTime is
                                // 115; at 57.5 s a base of 200 gives 2100.
                                int maxHealth = shotSpawnsCount * 8 * 250;
                                float maxTime = 60 + shotSpawnsCount * 20 + weaponsLevel * 5;

                                int adjustedEnemyHealth = (int)Mathf.Lerp(enemyHealth, maxHealth, gameTime / maxTime) ;
                                enemy.GetComponent<HealthBehaviour>().totalHP = adjustedEnemyHealth;
                                enemy.GetComponent<HealthBehaviour>().currentHP = adjustedEnemyHealth;


                            }
                            // A car was placed, so a later pattern pass may load again. The wait
                            // before the next car uses the current tier's gap.
                            isLastSpawnPattern = false;
                            yield return new WaitForSeconds(UnityEngine.Random.Range(spawnWaitMin, spawnWaitMax));
                        }
                        else
                        {
                            // With no free lane it waits one frame, and that car's slot in the
                            // wave is used up.
                            yield return null;
                        }
                    }
                }
                else
                {
                    if (!spawnObj.GetComponent<SpawnDynamicPatternBehaviour>().isSpawning && !isLastSpawnPattern)
                    {
                        // Random.Range(0, 2) returns 0 or 1, a coin flip between the exclusive and
                        // normal pattern lists. The exclusive flag goes to LoadPatterns with the
                        // pattern.
                        if(UnityEngine.Random.Range(0,2) > 0)
                        {
                            spawnObj.GetComponent<SpawnDynamicPatternBehaviour>().LoadPatterns(GameManager.instance.spawnExclusivePatternList[UnityEngine.Random.Range(0, GameManager.instance.spawnExclusivePatternList.Count)], true);
                        }else{
                            spawnObj.GetComponent<SpawnDynamicPatternBehaviour>().LoadPatterns(GameManager.instance.spawnPatternList[UnityEngine.Random.Range(0, GameManager.instance.spawnPatternList.Count)], false);
                        }
                        
                        isLastSpawnPattern = true;
                    }
                }

                yield return new WaitForSeconds(waveWait);

                // gameOver is only checked after each wave's wait, so a pending wave finishes
                // before the loop ends.
                if (gameOver)
                {
                    GameOver();
                    break;
                }
            }
            else
            {
                // Before gameStart, the loop idles one frame at a time.
                yield return null;
            }



        }

    }

    /// <summary>
    /// Runs for the whole scene: 2 to 5 trees at x 8.5, each scaled 1.5 to 2.5 and spaced by the
    /// current car spawn gap, then a pause of 5 to 9 whole seconds.
    /// </summary>
    IEnumerator SpawnMiscellaneous()
    {
        while (true)
        {
            int noOfTrees = UnityEngine.Random.Range(2, 6);

            for (int i = 0; i < noOfTrees; i++)
            {
                GameObject tree = Instantiate(TreesGameObjects [UnityEngine.Random.Range(0, 3)], new Vector3(8.5f, 0, 20), Quaternion.identity);
                float treeSize = UnityEngine.Random.Range(1.5f, 2.5f);
                tree.transform.localScale = new Vector3(treeSize, treeSize, treeSize);
                yield return new WaitForSeconds(UnityEngine.Random.Range(spawnWaitMin, spawnWaitMax));
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(5, 10));
        }
    }

    /// <summary>
    /// These initial values are what the first ten-second tier uses, since that tier sets only
    /// gameSpeed.
    /// </summary>
    private float spawnWaitMin = 0.4f, spawnWaitMax = 0.6f;
    private int enemyMinCount = 3, enemyMaxCount = 7;

    /// <summary>
    /// Called directly from the restart branch and by name from the ad popup. timeScale is already
    /// 1 there, so the one-second scaled wait in LoadMainScene runs.
    /// </summary>
    void GotoMainScene()
    {
        loadScreen.SetActive(true);
        StartCoroutine(LoadMainScene());
    }

    IEnumerator LoadMainScene()
    {
        
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync("Main_Scene");
    }

#region UnityAds

    /// <summary>
    /// The result is ignored, so every ad outcome returns to the main scene.
    /// </summary>
    void HandleADResult(ShowResult result)
    {
        GotoMainScene();
    }

#endregion

    #region Score and Menues

    /// <summary>
    /// With requiredRep 500 and score 499.95, adding 0.1 gives exactly 500, which triggers the boss
    /// on the next wave pass.
    /// </summary>
    public void AddScore(float newScoreValue)
    {
        score = Mathf.Min(enemyBossCar.requiredRep, score + newScoreValue);
        UpdateScore();
    }

    void UpdateScore()
    {
        // The target text shows the rep still missing: 500 - (int)123.7 = 377. Once the boss has
        // spawned, both texts are blanked.
        scoreText.text = string.Empty + (int)score;
        CarModel bossEnemy = GameManager.instance.enemyBossCarsList[Mathf.Min(currentGameLevel - 1, GameManager.instance.enemyBossCarsList.Count - 1)] as CarModel;
        targetText.text = string.Empty + Mathf.Max(0, bossEnemy.requiredRep - (int)score);
        if (bossSpawn)
        {
            scoreText.text = string.Empty;
            targetText.text = string.Empty;
        }
    }

    /// <summary>
    /// Only raises the flag. Update and SpawnWaves react to it on their next checks.
    /// </summary>
    public void GameOver()
    {
        gameOver = true;
    }

    /// <summary>
    /// With enough gems for the current price, the death panel opens on the next Update. Otherwise
    /// the race ends at once.
    /// </summary>
    public void PlayerDead()
    {
        if (GameManager.instance.currencyController.gems >= continueGems)
        {
            playerDead = true;

        }else{
            gameOver = true;
        }
    }

    /// <summary>
    /// Banks the race's cash and gems into the currency controller, fills the results panel, adds
    /// score to level progress, updates the high score and saves state both before and after these
    /// changes. restart then lets the next tap leave the scene.
    /// </summary>
    public void overTheGame()
    {
        endGame = true;
        Time.timeScale = 1;
        GameManager.instance.stateController.saveState();
        pauseOverLay.SetActive(false);
        GameManager.instance.currencyController.cash += currentGameplayCash;
        GameManager.instance.currencyController.gems += currentGameplayGems;

        gameplayProgressPanel.GetComponent<GameplayProgressView>().rep.text = (int)score + "";
        gameplayProgressPanel.GetComponent<GameplayProgressView>().cash.text = currentGameplayCash + "";
        gameplayProgressPanel.GetComponent<GameplayProgressView>().gems.text = currentGameplayGems + "";
        
        GameManager.instance.stateController.playerLevelProgress += (int)score;
        if((int)score > GameManager.instance.stateController.playerHighScore)
        {
            gameplayProgressPanel.GetComponent<GameplayProgressView>().newHighScore = true;
            GameManager.instance.stateController.playerHighScore = (int)score;
        }
        gameplayProgressPanel.SetActive(true);
        GameManager.instance.stateController.saveState();
        restart = true;
    }
    
    /// <summary>
    /// Respawns the hero exactly as Start does, relinks the HP bar, raises the next continue price
    /// and unfreezes time.
    /// </summary>
    public void ContinueGame()
    {
        //Instatiate player
        continueGems += (continueGems+1);
        GameObject hero = Instantiate(Resources.Load("PlayerCars/PlayerCar_" + GameManager.instance.playerGarageData.currentSelectedCar, typeof(GameObject)) as GameObject, new Vector3(playerCarPosition.transform.position.x, 0, playerCarPosition.transform.position.z), new Quaternion(0, 0, 0, 0));
        hero.transform.localEulerAngles = new Vector3(90, 0, 0);
        References.Instance.Hero = hero;

        //Health Hud
        References.Instance.playerHpHUD.GetComponent<HPBarHandler>().healthBehaviour = hero.GetComponent<HealthBehaviour>();

        Time.timeScale = 1;
        powerUpNitrousDuration = 5.0f; //5 seconds of boost on continue
        powerUpNitrousIsActive = true; // immune from the next physics step, before Update sees the duration

        playerDead = false;
        playerDeadPanel.SetActive(false);
        pauseOverLay.SetActive(true);
    }


    #endregion

    #region Game Entities
    /// <summary>
    /// Set only by overTheGame here. It ends the SpawnWaves loop, blocks a second overTheGame and
    /// stops a later player death from offering a continue.
    /// </summary>
    public bool endGame = false;

    /// <summary>
    /// Called for any car that dies. Enemies explode and drop loot, a boss kill advances the level
    /// and ends the race, and the player's death leads to the continue check.
    /// </summary>
    public void KillTarget(GameObject target)
    {

        if (target.tag == "Enemy")
        {
            // Position, car data and velocity are read before Destroy and passed on to
            // spawnCollectable.
            Vector3 targetPosition = target.transform.position;
            CarModel carBountyData = target.GetComponent<CarParameters>().carData;
            Vector3 carVelocity = target.GetComponent<Rigidbody>().velocity;
            Vector3 explosionPosition = new Vector3(targetPosition.x, 2, targetPosition.z);
            //for explosion radius
            GameObject explosionRadius = target.GetComponent<Done_DestroyByContact>().explosionRadius;

            Instantiate(target.GetComponent<Done_DestroyByContact>().explosion, explosionPosition, Quaternion.identity);
            Destroy(target);

            spawnCollectable(targetPosition, carBountyData, carVelocity, explosionRadius);
        }

        if (target.tag == "EnemyBoss")
        {
            Destroy(target);
            bossStatus = 2; //boss won 
            // The level increment is written to disk by the saveState calls in overTheGame.
            GameManager.instance.stateController.currentGameLevel ++;
            GameOver();
        }
     
        if (target.tag == "Player")
        {
            Destroy(target);
            if (endGame) return; // once the run has ended, losing the car offers no continue
            gameplayProgressPanel.GetComponent<GameplayProgressView>().popupHeader.text = "Mission Progress";
            // Zeroing the eased speed stops scrolling and score gain at once. Easing brings it
            // back after a continue.
            currentGameSpeed = 0;
            PlayerDead();
        }
    }

    /// <summary>
    /// Branches on the dead car's name. The Health and Cash bonus cars drop a fixed pickup, and the
    /// Explosion car deals a huge HP loss to every car listed in its blast collider. Every other
    /// car drops cash and, with weight 15 of 100, a second item: gem (5), or damage, rep, heal,
    /// magnet or nitrous (19 each).
    /// </summary>
    private void spawnCollectable(Vector3 spawnPosition, CarModel carBountyData, Vector3 carVelocity, GameObject explosionRadius = null)
    {
        bool isCollectable = false;
        List<int> bonusSpawnChance = new List<int>{ 85, 15 };
        List<int> bonusSpawnTypeChance = new List<int>{ 5, 19, 19, 19, 19, 19 };
        GameObject collectablePrefab = null;
        switch (carBountyData.carName)
        {
            case "Health": 
                collectablePrefab = Instantiate(Resources.Load("Collectables/Collectable_Bonus_Heal", typeof(GameObject)) as GameObject, spawnPosition, Quaternion.identity);
                collectablePrefab.GetComponent<CollectableBehaviour>().collectableValue = 10;
                collectablePrefab.GetComponent<Rigidbody>().AddForce(Vector3.left * UnityEngine.Random.Range(300f, -300f));
                collectablePrefab.GetComponent<Rigidbody>().drag = UnityEngine.Random.Range(0, 0.2f);
                break;
            case "Cash": 
                collectablePrefab = Instantiate(Resources.Load("Collectables/Collectable_Bonus_Cash", typeof(GameObject)) as GameObject, spawnPosition, Quaternion.identity);
                // The cash bonus value comes from the standard car list at the selected car index,
                // not from the bonus car's own data.
                int cashCollect = (GameManager.instance.enemyStandardCarsList[GameManager.instance.playerGarageData.currentSelectedCar] as CarModel).cashDrop;
                collectablePrefab.GetComponent<CollectableBehaviour>().collectableValue = cashCollect;
                collectablePrefab.GetComponent<Rigidbody>().AddForce(Vector3.left * UnityEngine.Random.Range(300f, -300f));
                collectablePrefab.GetComponent<Rigidbody>().drag = UnityEngine.Random.Range(0, 0.2f);
                break;
            case "Explosion": 
                if (explosionRadius != null)
                {
                    List<GameObject> foreignCarColliders = explosionRadius.GetComponent<ColliderState>().foreignCollidersList;
                    foreach (GameObject obj in foreignCarColliders)
                    {
                        if (obj != null)
                        {
                            // null entries are skipped, since a listed car may already be
                            // destroyed.
                            obj.GetComponent<HealthBehaviour>().updateHP(-100000000);
                        }
                    }
                }
                break;
            default:
                collectablePrefab = Instantiate(Resources.Load("Collectables/Collectable_Cash", typeof(GameObject)) as GameObject, spawnPosition, Quaternion.identity);
                collectablePrefab.GetComponent<CollectableBehaviour>().collectableValue = carBountyData.cashDrop;
                collectablePrefab.GetComponent<Rigidbody>().AddForce(Vector3.left * UnityEngine.Random.Range(300f, -300f));
                collectablePrefab.GetComponent<Rigidbody>().drag = UnityEngine.Random.Range(0, 0.2f);
                isCollectable = true;
                break;
        }

        GameObject powerUpBonus = null;

        if (isCollectable)
        {
            if (GenericHelper.DistributionBasedRandom(bonusSpawnChance) > 0)
            {
                // The extra item is placed 0.4 units left of the cash drop so the two don't
                // overlap.
                Vector3 offset = new Vector3(0.4f, 0, 0);
                switch (GenericHelper.DistributionBasedRandom(bonusSpawnTypeChance))
                {
                    case 0: 
                        powerUpBonus = Instantiate(Resources.Load("Collectables/Collectable_Gem", typeof(GameObject)) as GameObject, spawnPosition - offset, Quaternion.identity);
                        // Only the gem gets a value here: one gem.
                        powerUpBonus.GetComponent<CollectableBehaviour>().collectableValue = 1;
                        break;
                    case 1: powerUpBonus = Instantiate(Resources.Load("Collectables/Collectable_Damage", typeof(GameObject)) as GameObject, spawnPosition - offset, Quaternion.identity);
                        break;
                    case 2: powerUpBonus = Instantiate(Resources.Load("Collectables/Collectable_Rep", typeof(GameObject)) as GameObject, spawnPosition - offset, Quaternion.identity);
                        break;
                    case 3: powerUpBonus = Instantiate(Resources.Load("Collectables/Collectable_Heal", typeof(GameObject)) as GameObject, spawnPosition - offset, Quaternion.identity);
                        break;
                    case 4: powerUpBonus = Instantiate(Resources.Load("Collectables/Collectable_Magnetic", typeof(GameObject)) as GameObject, spawnPosition - offset, Quaternion.identity);
                        break;
                    case 5:
                        powerUpBonus = Instantiate(Resources.Load("Collectables/Collectable_Nitrous", typeof(GameObject)) as GameObject, spawnPosition - offset, Quaternion.identity);
                        break;
                    default: break;
                }
                powerUpBonus.GetComponent<Rigidbody>().drag = UnityEngine.Random.Range(0.3f, 0.6f);
                powerUpBonus.GetComponent<Rigidbody>().AddForce(Vector3.left * UnityEngine.Random.Range(300f, -300f));
            }
        }
    }
    #endregion
}
