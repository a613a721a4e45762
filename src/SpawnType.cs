/// <summary>
/// What a SpawnModel entry spawns.
/// </summary>
public enum SpawnType
{
    Missile,
    RoadBlock
}
