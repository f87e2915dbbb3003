using System;
using UnityEngine;

/// <summary>
/// Raises the game's periodic ticks in game time: EnergyUpdateTick once per energy recovery
/// interval of the pet's level, BigTick every bigTickInterval seconds.
/// </summary>
public class Timer : BaseGenericSingleton<Timer>
{
    public float bigTickInterval = 10f;

    private float energyTime;
    private float bigTickTime;

    public static event EventHandler EnergyUpdateTick;
    public static event EventHandler BigTick;

    private void Update()
    {
        bigTickTime += Time.deltaTime;
        if (bigTickTime >= bigTickInterval)
        {
            bigTickTime = 0;
            if (BigTick != null)
            {
                BigTick(this, EventArgs.Empty);
            }
        }

        // Counts only while a pet is in play, so a new pet does not get a tick at once.
        if (Game.MyPet == null)
        {
            energyTime = 0;
            return;
        }

        energyTime += Time.deltaTime;
        if (energyTime >= Game.LevelDependentConfig.EnergyRecoverFlow[Game.MyPet.Level - 1])
        {
            energyTime = 0;
            if (EnergyUpdateTick != null)
            {
                EnergyUpdateTick(this, EventArgs.Empty);
            }
        }
    }
}
