/*
 * Each setter and Add method changes its value first and then raises its event. Distance earns
 * 1000 points per unit, and each near-miss combo adds both points and money. Gold totals the four
 * money parts, and PointsWithBonus applies the car and combo bonuses. Revive runs CanRevive first,
 * then spends a video or gold revive, refills fuel, repairs the car and sets the status to
 * Running.
 */
using System;
using UnityEngine;

/// <summary>
/// One run of the current car: distance, points, fuel, health, near misses, the money they earn and the
/// revives. Each change is raised as an event for the HUD.
/// </summary>
public class Race
{
    public const float FullHealth = 100f;
    public const float PointsPerDistance = 1000f;
    public const int PointsPerCombo = 100;
    public const int MoneyPerCombo = 10;
    public const int MoneyPerDistance = 50;
    public const int MoneyPerTime = 100;
    public const int FirstReviveCost = 100;
    public const int VideoRevives = 1;

    /// <summary>
    /// Shared by every race; its bonuses scale Gold and PointsWithBonus.
    /// </summary>
    public static RaceCombos raceCombos = new RaceCombos();

    public CarBuyableItem car;
    public int nearMissCombos;

    public event Action<Race> RaceStatusChanged;
    public event Action<Race> FuelChangedEvent;
    public event Action<Race> HealthChangedEvent;
    public event Action<Race, float> DistanceChangedEvent;
    public event Action<Race, float> PointsChangedEvent;
    public event Action<Race, int> NearMissMoneyChangedEvent;

    private RaceState raceState;
    private float fuel;
    private float health = FullHealth;
    private int videoRevivesUsed;

    public Race(CarBuyableItem car)
    {
        this.car = car;
        // A race starts with a full tank.
        fuel = car.baseCarFuel;
    }

    public float Distance { get; private set; }
    public float Points { get; private set; }
    public float TimeOnSpeed { get; private set; }
    public float TimeOnLane { get; private set; }
    public int NearMissMoney { get; private set; }
    public int ReviveCost { get; private set; } = FirstReviveCost;
    public float StartingHealth => FullHealth;

    /// <summary>
    /// Each money part truncates: a distance of 1.55 gives 77, not 77.5.
    /// </summary>
    public int DistanceMoney => (int)(Distance * MoneyPerDistance);
    public int TimeOnSpeedMoney => (int)(TimeOnSpeed * MoneyPerTime);
    public int TimeOnLaneMoney => (int)(TimeOnLane * MoneyPerTime);
    /// <summary>
    /// For example, money parts summing to 200 with a gold bonus of 0.5 give 300.
    /// </summary>
    public int Gold => (int)((DistanceMoney + TimeOnSpeedMoney + TimeOnLaneMoney + NearMissMoney) * (1 + raceCombos.goldBonus));
    /// <summary>
    /// For example, 1000 points with a CarBonus of 0.1 and no points bonus give 1100.
    /// </summary>
    public float PointsWithBonus => Points * (1 + car.CarBonus) * (1 + raceCombos.pointsBonus);

    public RaceState Status
    {
        get => raceState;
        set
        {
            raceState = value;
            RaceStatusChanged?.Invoke(this);
        }
    }

    public float Fuel
    {
        get => fuel;
        set
        {
            // The tank holds from empty to the car's base fuel.
            fuel = Mathf.Clamp(value, 0, car.baseCarFuel);
            FuelChangedEvent?.Invoke(this);
        }
    }

    public float Health
    {
        get => health;
        set
        {
            // Unlike fuel, health is not clamped and can drop below zero; PlayerControl ends the
            // run at zero or less.
            health = value;
            HealthChangedEvent?.Invoke(this);
        }
    }

    public void Kill()
    {
        Status = RaceState.Killed;
    }

    public void RefillFuel()
    {
        Fuel = car.baseCarFuel;
    }

    public void RepairCar()
    {
        Health = StartingHealth;
    }

    public void AddDistance(float delta)
    {
        Distance += delta;
        DistanceChangedEvent?.Invoke(this, delta);
        // A delta of 0.01 adds 10 points and raises both the distance and the points events.
        AddPoints(delta * PointsPerDistance);
    }

    public void AddTimeOnSpeed(float time)
    {
        TimeOnSpeed += time;
    }

    public void RegisterNearMiss(int combo)
    {
        nearMissCombos++;
        // A combo of 3 earns 30 money and 300 points.
        int money = MoneyPerCombo * combo;
        NearMissMoney += money;
        NearMissMoneyChangedEvent?.Invoke(this, money);
        AddPoints(PointsPerCombo * combo);
    }

    private void AddPoints(float points)
    {
        Points += points;
        PointsChangedEvent?.Invoke(this, points);
    }

    public ReviveStatus CanRevive(ReviveReason reason)
    {
        // A video revive is allowed while fewer than VideoRevives (1) have been used. A gold
        // revive is allowed while the inventory holds at least ReviveCost.
        if (reason == ReviveReason.Video && videoRevivesUsed >= VideoRevives) return ReviveStatus.AllUsed;
        if (reason == ReviveReason.Gold && DataModel.Inventory.Gold < ReviveCost) return ReviveStatus.NotEnoughGold;
        return ReviveStatus.Ok;
    }

    public ReviveStatus Revive(ReviveReason reason)
    {
        // A refused revive changes nothing.
        ReviveStatus status = CanRevive(reason);
        if (status != ReviveStatus.Ok) return status;

        if (reason == ReviveReason.Video)
        {
            videoRevivesUsed++;
        }
        else
        {
            // Each gold revive costs twice the one before.
            DataModel.Inventory.Gold -= ReviveCost;
            // The costs therefore run 100, then 200, then 400.
            ReviveCost *= 2;
        }
        RefillFuel();
        RepairCar();
        // Going through Status raises RaceStatusChanged, so listeners see the race running again.
        Status = RaceState.Running;
        return status;
    }
}
