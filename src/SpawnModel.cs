/*
 * Plain data for one spawn: its SpawnType, the lane index and the spawn time, all set by the
 * constructor.
 */
using UnityEngine;

public class SpawnModel
{
    public SpawnType spawnType;
    public int spawnLane;
    public float spawnTime;

    public SpawnModel(SpawnType spawnType, int spawnLane, float spawnTime)
    {
        this.spawnType = spawnType;
        this.spawnLane = spawnLane;
        this.spawnTime = spawnTime;
    }
}
