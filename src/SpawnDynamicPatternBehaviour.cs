/*
 * Plays a timed spawn pattern across five numbered lanes. LoadPatterns starts one delayed
 * coroutine per entry, marks that entry's lane busy and sets a countdown. Update runs the
 * countdown down and, at zero, clears the spawning flags and lane marks. Each coroutine then
 * places a missile warning or a roadblock at its lane's x position.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnDynamicPatternBehaviour : MonoBehaviour
{
    public List<GameObject> spawnPositions;
    List<SpawnModel> pattern;
    GameObject missileGO;
    GameObject roadBlockGO;
    public bool isSpawning;
    public bool isSpawningExclusive;

    float maxSpawnTime;
    
    public List<bool> patternOccupiedLanes;

    private void Awake()
    {
        spawnPositions = References.Instance.gameController.obstacleColliders;
        missileGO = Resources.Load("Spawns/MissileWarning", typeof(GameObject)) as GameObject;
        // These fields are set on the loaded prefab itself, so every missile created from it
        // starts non-seeking with a 1.5 second warning.
        missileGO.GetComponent<MissileWarningBehaviour>().isSeeking = false;
        missileGO.GetComponent<MissileWarningBehaviour>().warningTime = 1.5f;
        roadBlockGO = Resources.Load("Spawns/RoadBlock", typeof(GameObject)) as GameObject;
    }
    void Start()
    {       
        patternOccupiedLanes = new List<bool> { false, false, false, false, false };
    }

    public void LoadPatterns(List<SpawnModel> pattern, bool isExclusive = false)
    {
        maxSpawnTime = 0;
        this.pattern = pattern;
        isSpawning = true;
        isSpawningExclusive = isExclusive;
        foreach(var spawn in pattern)
        {
            StartCoroutine(spawnObj(spawn.spawnType, spawn.spawnLane, spawn.spawnTime / References.Instance.gameController.currentGameSpeed));
            // Lanes are 1-based: lane 1 maps to index 0, so valid lanes are 1 to 5.
            patternOccupiedLanes[spawn.spawnLane - 1] = true;
            if (maxSpawnTime < spawn.spawnTime)
            {
                maxSpawnTime = spawn.spawnTime;
            }
        }

        // The countdown covers the latest spawn plus 3 seconds, scaled by speed: spawn times 1 and
        // 2 at speed 2 give delays of 0.5 and 1 and a countdown of 2.5.
        maxSpawnTime = (3 + maxSpawnTime) / References.Instance.gameController.currentGameSpeed;
    }

    private void Update()
    {
        if (maxSpawnTime > 0)
        {
            maxSpawnTime = Mathf.Max(0, maxSpawnTime - Time.deltaTime);
        }

        // This branch also runs every frame before any pattern is loaded, which keeps the flags
        // false.
        if (maxSpawnTime == 0)
        {
            isSpawning = false;
            isSpawningExclusive = false;
            patternOccupiedLanes = new List<bool> { false, false, false, false, false };
        }
    }

    System.Collections.IEnumerator spawnObj(SpawnType spawnType, int Lane, float delay)
    {
        yield return new WaitForSeconds(delay);

        switch (spawnType)
        {
            case SpawnType.Missile:
                Instantiate(missileGO, new Vector3(spawnPositions[Lane - 1].transform.position.x, 0, 0), Quaternion.identity);
                break;
            case SpawnType.RoadBlock:
                Instantiate(roadBlockGO, new Vector3(spawnPositions[Lane - 1].transform.position.x, 0, 20), Quaternion.identity);
                break;
            default:
                break;
        }
    }
}
