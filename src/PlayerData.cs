/*
 * Holds the player's survival stats (health, energy, fullness, oxygen, water), their maxima and
 * per-second drift, and mirrors each stat into a StatBar. UpdateStats applies one fixed-step
 * drift, turns any negative fullness, oxygen or water into health damage, then clamps every stat
 * and refreshes the bars. The Change methods apply one-off amounts through the same
 * clamp-and-refresh path. Health at zero calls PlayerController.Death, and low fullness
 * periodically posts a hungry message to the loot journal.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerData : MonoBehaviour
{


    public UnderwaterCamera underwaterCamera;
    public Animator redEffectAnimator;
    public int LevelCurrent;
    public int LevelEnded;
    public int LevelMax;
    public int Score;
    public int Star;

    /// <summary>
    /// These cache per-second rates converted to per-fixed-step amounts; 0 means not yet computed.
    /// </summary>
    private float energyRegenStore;
    private float fulnessRegenStore;
    private float oxygenUnderRegenStore;
    private float oxygenOverRegenStore;
    private float waterRegenStore;

    /// <summary>
    /// Counts down while fullness is below the hungry threshold. When it reaches zero, a message is
    /// posted and it resets to hungryTime; with its default of 0, the first low step posts at once.
    /// </summary>
    public float hungryTimer;

    // Levels
    public GameMode gameMode;
    public GameState gameState;
    public HistoryState historyState = HistoryState.Born;

    // Player stats
    public float healthMax;
    public float healthCurrent;

    public float energyMax;
    public float energyCurrent;
    public bool useEnergy = true;
    public float energyRegenPerSecond = 2;

    public float fulnessMax;
    public float fulnessCurrent;
    public bool useFulness = true;
    public float fulnessRegenPerSecond = -0.2f;
    /// <summary>
    /// This is the fraction of fulnessMax below which the player counts as hungry; e.g. 0.2 with a
    /// maximum of 100 means below 20.
    /// </summary>
    public float hungryModifier = 0.2f;
    public string hungryText = "I am hungry";
    public float hungryTime = 20;

    public float oxygenMax;
    public float oxygenCurrent;
    public bool useOxygen = true;
    /// <summary>
    /// Oxygen drains at 3 per second under water and refills at 11 per second above it.
    /// </summary>
    public float oxygenUnderRegenPerSecond = -3;
    public float oxygenOverRegenPerSecond = 11;

    public float waterMax;
    public float waterCurrent;
    public bool useWater = true;
    public float waterRegenPerSecond = -0.2f;

    // Links to player stats bars in StatBars class
    public StatBar barHealth;
    public StatBar barHealthE;
    public StatBar barEnergy;
    public StatBar barEnergyE;
    public StatBar barFulness;
    public StatBar barFulnessE;
    public StatBar barOxygen;
    public StatBar barWater;
    public GameObject goBarOxygen;

    // Различные дополнительные индикаторы состояния игрока (окрашивание в красный цвет и тд)
    public GameObject FadeRed;
    public GameObject FadeRedOO;

    // Counters
    public List<int> counterKilled;
    public List<int> counterGathered;

    // Instances
    private PlayerController playerController;

    /// <summary>
    /// Multiplying by Time.fixedDeltaTime yields the amount for one physics step; e.g. 2 per second
    /// with a 0.02 step gives 0.04. Once computed, the cached value does not follow later changes
    /// to the rate or to the step length. A rate of exactly 0 is recomputed on every read, with the
    /// same result.
    /// </summary>
    private float energyRegenModifier
    {
        get
        {
            if (energyRegenStore == 0)
            {
                energyRegenStore = energyRegenPerSecond*Time.fixedDeltaTime;
            }
            return energyRegenStore;
        }
    }

    private float fulnessRegenModifier
    {
        get
        {
            if (fulnessRegenStore == 0)
            {
                fulnessRegenStore = fulnessRegenPerSecond*Time.fixedDeltaTime;
            }
            return fulnessRegenStore;
        }
    }

    private float oxygenUnderRegenModifier
    {
        get
        {
            if (oxygenUnderRegenStore == 0)
            {
                oxygenUnderRegenStore = oxygenUnderRegenPerSecond*Time.fixedDeltaTime;
            }
            return oxygenUnderRegenStore;
        }
    }

    private float oxygenOverRegenModifier
    {
        get
        {
            if (oxygenOverRegenStore == 0)
            {
                oxygenOverRegenStore = oxygenOverRegenPerSecond*Time.fixedDeltaTime;
            }
            return oxygenOverRegenStore;
        }
    }

    private float waterRegenModifier
    {
        get
        {
            if (waterRegenStore == 0)
            {
                waterRegenStore = waterRegenPerSecond*Time.fixedDeltaTime;
            }
            return waterRegenStore;
        }
    }

    void Awake()
    {
        // Counters
        var k = new int[System.Enum.GetNames(typeof (BotType)).Length];
        counterKilled = k.ToList();
        k = new int[System.Enum.GetNames(typeof (ItemType)).Length];
        counterGathered = k.ToList();

        // Every stat starts full. Each bar gets its maximum before its current value because
        // StatBar.SetCurrent clamps against the stored maximum.
        healthCurrent = healthMax;
        energyCurrent = energyMax;
        fulnessCurrent = fulnessMax;
        oxygenCurrent = oxygenMax;
        waterCurrent = waterMax;

        barHealth.SetMax((int) healthMax);
        barHealth.SetCurrent((int) healthCurrent);
        barEnergy.SetMax((int) energyMax);
        barEnergy.SetCurrent((int) energyCurrent);

        barFulness.SetMax((int) fulnessMax);
        barFulness.SetCurrent((int) fulnessCurrent);

        barOxygen.SetMax((int) oxygenMax);
        barOxygen.SetCurrent((int) oxygenCurrent);

        // Only the water bar is checked for null here.
        if (barWater != null)
        {
            barWater.SetMax((int) waterMax);
            barWater.SetCurrent((int) waterCurrent);
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset mode also picks 0. Mode 0
        // makes UpdateFulness add 1 per call; any other mode gives 0.5 and a slow refill.
        if (PlayerPrefs.GetInt("gmode") == 0)
        {
            modeHungerModifier = 0f;
        }
        else
        {
            modeHungerModifier = 0.5f;
        }
        Debug.Log("H" + modeHungerModifier);
        playerController = FindObjectOfType<PlayerController>();
    }

    /// <summary>
    /// UpdateFulness only compares this with zero; its numeric value is not otherwise used.
    /// </summary>
    private float modeHungerModifier;

    public void UpdateHistoryState()
    {
    }

    /// <summary>
    /// Drift applies only in GameState.Play, while clamping and bar refreshes happen in every
    /// state.
    /// </summary>
    public void UpdateStats()
    {
        // Health is clamped and checked for death before this step's drains; damage added below
        // goes through ChangeHealth, which runs UpdateHealth again.
        UpdateHealth();
        if (gameState == GameState.Play)
        {
            if (useEnergy)
            {
                energyCurrent += energyRegenModifier;
            }
            if (useFulness)
            {
                fulnessCurrent += fulnessRegenModifier;
                // A negative stat is passed to ChangeHealth as damage equal to the deficit; e.g.
                // fullness at -0.04 removes 0.04 health. The stats are clamped back to 0 at the
                // end of this method, so each step's damage is only that step's drain.
                if (fulnessCurrent < 0)
                {
                    ChangeHealth(fulnessCurrent);
                }
            }
            if (useOxygen)
            {
                // isUnder chooses between the draining rate and the refilling rate.
                if (underwaterCamera.isUnder)
                {
                    oxygenCurrent += oxygenUnderRegenModifier;
                }
                else
                {
                    oxygenCurrent += oxygenOverRegenModifier;
                }

                if (oxygenCurrent < 0)
                {
                    ChangeHealth(oxygenCurrent);
                }
            }
            if (useWater)
            {
                waterCurrent += waterRegenModifier;
                if (waterCurrent < 0)
                {
                    ChangeHealth(waterCurrent);
                }
            }
        }
        UpdateEnergy();
        UpdateFulness();
        UpdateOxygen();
        UpdateWater();
    }

    public void UpdateHealth()
    {
        healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
        barHealth.SetCurrent((int) healthCurrent);
        // Death is called only while time runs (timeScale above 0) and while the controller
        // reports itself active.
        if (healthCurrent <= 0 && Time.timeScale > 0 && playerController.isActive)
        {
            playerController.Death();
        }
    }

    public void UpdateEnergy()
    {
        energyCurrent = Mathf.Clamp(energyCurrent, 0, energyMax);
        barEnergy.SetCurrent((int) energyCurrent);
    }

    public void UpdateFulness()
    {
        // In mode 0, adding 1 per call keeps fullness near full. Otherwise fixedDeltaTime/15 is
        // added, e.g. 0.02/15 ≈ 0.0013 per call. The gain also applies when ChangeFulness calls
        // this method.
        if (modeHungerModifier == 0)
        {
            fulnessCurrent += 1;
        }
        else
        {
            fulnessCurrent += Time.fixedDeltaTime/15;
        }
        fulnessCurrent = Mathf.Clamp(fulnessCurrent, 0, fulnessMax);
        if (fulnessCurrent < hungryModifier*fulnessMax)
        {
            // The timer drops by one fixed step per call, so with hungryTime 20 and one call per
            // physics step, a message appears about every 20 seconds while hungry.
            hungryTimer -= Time.fixedDeltaTime;
            if (hungryTimer <= 0)
            {
                GameController.Instance.lootJournal.AddText(hungryText, true);
                hungryTimer = hungryTime;
            }
        }
        barFulness.SetCurrent((int) fulnessCurrent);
    }

    public void UpdateOxygen()
    {
        oxygenCurrent = Mathf.Clamp(oxygenCurrent, 0, oxygenMax);
        barOxygen.SetCurrent((int) oxygenCurrent);
    }

    public void UpdateWater()
    {
        waterCurrent = Mathf.Clamp(waterCurrent, 0, waterMax);
        if (barWater != null)
        {
            barWater.SetCurrent((int) waterCurrent);
        }
    }

    /// <summary>
    /// An amount of zero triggers no animation but still re-clamps health and rechecks for death.
    /// </summary>
    public void ChangeHealth(float amount)
    {
        if (amount < 0)
        {
            redEffectAnimator.SetTrigger("AnimateRed");
        }
        else if (amount > 0)
        {
            redEffectAnimator.SetTrigger("AnimateGreen");
        }
        healthCurrent += amount;
        UpdateHealth();
    }

    public void ChangeEnergy(float amount)
    {
        if (useEnergy)
        {
            energyCurrent += amount;
            UpdateEnergy();
        }
    }

    public void ChangeFulness(float amount)
    {
        if (useFulness)
        {
            fulnessCurrent += amount;
            // Health is damaged only when the change is a drain and leaves the stat below zero.
            // The damage is the whole amount, not just the deficit: fullness 3 with amount -5
            // leaves -2 and removes 5 health.
            if (fulnessCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount);
            }
            UpdateFulness();
        }
    }

    public void ChangeOxygen(float amount)
    {
        if (useOxygen)
        {
            oxygenCurrent += amount;
            if (oxygenCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount);
            }
            UpdateOxygen();
        }
    }

    public void ChangeWater(float amount)
    {
        if (useWater)
        {
            waterCurrent += amount;
            if (waterCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount);
            }
            UpdateWater();
        }
    }

    /// <summary>
    /// Health is applied first, so its death check runs before the other stats change; each later
    /// drain can add more damage through its own check.
    /// </summary>
    public void ChangeStats(float health, float energy, float fulness, float oxygen, float water)
    {
        ChangeHealth(health);
        ChangeEnergy(energy);
        ChangeFulness(fulness);
        ChangeOxygen(oxygen);
        ChangeWater(water);
    }
}
