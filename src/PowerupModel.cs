/*
 * Plain data for a power-up: duration, heal value and cost, all zero when the parameterless
 * constructor is used.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PowerupModel
{
    public float duration;
    public float healValue;
    public int cost;

    public PowerupModel()
    {
    }

    public PowerupModel(float duration, float healValue, int cost)
    {
        this.duration = duration;
        this.healValue = healValue;
        this.cost = cost;
    }
}
