/*
 * Moves the burn effect's Destroyed and Seed values back and forth every frame, each between its
 * own min and max. Each value has its own speed and direction flag.
 */
using UnityEngine;

public class BurnControl : MonoBehaviour
{
    public float minDestroyedValue;
    public float maxDestroyedValue;

    public float minSeed;
    public float maxSeed;

    public float DestroyedSpeed;
    public float SeedSpeed;

    public _2dxFX_BurnFX burn;

    /// <summary>
    /// Both flags start false, so both values first fall toward their minimums.
    /// </summary>
    bool isDestroyedUp;
    bool isSeedUp;
    public void Update()
    {

        if(isDestroyedUp)
        {
            // Frame-rate independent: with DestroyedSpeed 2, one second adds 2.
            burn.Destroyed += Time.deltaTime * DestroyedSpeed;
            // Overshoot is clamped back to the bound, then the direction flips.
            if(burn.Destroyed > maxDestroyedValue)
            {
                isDestroyedUp = false;
                burn.Destroyed = maxDestroyedValue;
            }
        }
        else
        {
            burn.Destroyed -= Time.deltaTime * DestroyedSpeed;
            if(burn.Destroyed < minDestroyedValue)
            {
                isDestroyedUp = true;
                burn.Destroyed = minDestroyedValue;
            }
        }

        // Seed follows the same pattern, on its own flag and speed.
        if(isSeedUp)
        {
            burn.Seed += Time.deltaTime * SeedSpeed;
            if(burn.Seed>maxSeed)
            {
                isSeedUp = false;
                burn.Seed = maxSeed;
            }
        }
        else
        {
            burn.Seed -= Time.deltaTime * SeedSpeed;
            if(burn.Seed < minSeed)
            {
                isSeedUp = true;
                burn.Seed = minSeed;
            }
        }

    }
}
