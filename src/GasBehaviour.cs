/*
 * Fuel counter holding up to gasCount units, with one unit restored each gasCooldown seconds.
 * Start and app resume load the saved count and timer from GameManager's stateController and
 * credit the time passed since lastQuitTime. Update counts down while the game runs, and UseGas
 * spends a unit. It reads GameManager.instance, so GameManager's Awake must run first.
 */
using UnityEngine;

public class GasBehaviour : MonoBehaviour {
    public int gasCurrentCount;
    public float gasCurrentCooldown;
    public int gasCount = 5;
    public int gasCooldown = 900;

    void Start () {
        // These assignments override any values set in the inspector.
        gasCount = 5;
        gasCooldown = 900;
        float timeElapsed = GenericHelper.ElapsedTime() - GameManager.instance.stateController.lastQuitTime;

        gasCurrentCount = GameManager.instance.stateController.gasCurrentCount;
        gasCurrentCooldown = GameManager.instance.stateController.gasCurrentCooldown;

        if (gasCurrentCount < gasCount)
        {
            // Offline catch-up. With 2 units, 300 s left and 2000 s elapsed: 300 s gives 3 units
            // with 1700 s left, 900 s gives 4 units with 800 s left, and the remaining 800 s
            // leaves 100 s on the timer. The loop stops at full, and a negative elapsed time skips
            // it.
            while (timeElapsed > 0 && gasCurrentCount < gasCount)
            {
                if (gasCurrentCooldown <= timeElapsed)
                {
                    timeElapsed -= gasCurrentCooldown;
                    gasCurrentCooldown = gasCooldown;
                    gasCurrentCount += 1;
                }
                else
                {
                    gasCurrentCooldown -= timeElapsed;
                    timeElapsed = 0;
                }
            }
        }
    }

    void Update () {
        if (gasCurrentCount < gasCount)
        {
            // The timer is clamped at zero and a unit is added when it reaches exactly 0. Any
            // overshoot within that frame is discarded.
            gasCurrentCooldown = Mathf.Max(0, gasCurrentCooldown - Time.deltaTime);
            if (gasCurrentCooldown == 0)
            {
                gasCurrentCount += 1;
                gasCurrentCooldown = gasCooldown;
            }
        }
    }

    public bool UseGas()
    {
        // An empty tank returns false and changes nothing.
        if (gasCurrentCount == 0)
        {
            return false;
        }
        else
        {
            // The timer does not run while the tank is full, so spending from full restarts it at
            // a full cooldown. Otherwise a countdown is already running and is left alone.
            if (gasCurrentCount == gasCount)
            {
                gasCurrentCooldown = gasCooldown;
            }
            gasCurrentCount -= 1;
            return true;
        }
    }

    void OnApplicationPause(bool isPaused)
    {
        // Only resume is handled here. It repeats Start's restore and catch-up, replacing the live
        // values with the saved ones.
        if (isPaused == false)
        {
            float timeElapsed = GenericHelper.ElapsedTime() - GameManager.instance.stateController.lastQuitTime;

            gasCurrentCount = GameManager.instance.stateController.gasCurrentCount;
            gasCurrentCooldown = GameManager.instance.stateController.gasCurrentCooldown;

            if (gasCurrentCount < gasCount)
            {
                while (timeElapsed > 0 && gasCurrentCount < gasCount)
                {
                    if (gasCurrentCooldown <= timeElapsed)
                    {
                        timeElapsed -= gasCurrentCooldown;
                        gasCurrentCooldown = gasCooldown;
                        gasCurrentCount += 1;
                    }
                    else
                    {
                        gasCurrentCooldown -= timeElapsed;
                        timeElapsed = 0;
                    }
                }
            }
        }
    }
}
