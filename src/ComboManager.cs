/*
 * Keeps the running near-miss combo count in a lazily created singleton. Each near miss raises the
 * level, notifies OnNMComboAppear listeners with the new level and records it on the current race.
 * Breaking the combo notifies OnNMComboBreak with the level reached, then resets it to zero.
 */
using System;
using UnityEngine;

public class ComboManager
{
    private static ComboManager instance;
    private int nearMissComboLevel = 0;

    public static ComboManager getInstance()
    {
        if (instance == null)
        {
            // Created only once and kept in a static field, so the constructor's subscription
            // targets whichever race is current at first use.
            instance = new ComboManager();
        }
        return instance;
    }

    public event Action<int> OnNMComboAppear;
    public event Action<int> OnNMComboBreak;

    public ComboManager()
    {
        Race race = DataModel.RaceManager.CurrentRace;
        if (race != null)
            race.RaceStatusChanged += OnRaceComplete;
    }

    public int AddNearMissCombo()
    {
        nearMissComboLevel++;
        RegisterNearMissCombos(nearMissComboLevel);
            
        return nearMissComboLevel;
    }

    public int breakNearMissCombo()
    {
        // Breaking at level zero fires no event and returns 0, so a second break in a row does
        // nothing.
        if (nearMissComboLevel > 0)
        {
            int nearMissComboLevelOld = nearMissComboLevel;
            if (OnNMComboBreak != null)
            {
                OnNMComboBreak(nearMissComboLevelOld);
            }
            nearMissComboLevel = 0;
            return nearMissComboLevelOld;
        }
        return 0;
    }

    private void RegisterNearMissCombos(int val)
    {
        if (OnNMComboAppear != null)
        {
            OnNMComboAppear(val);
        }
        DataModel.RaceManager.CurrentRace.RegisterNearMiss(val);
    }

    private void OnRaceComplete(Race race)
    {
    }
}
