/*
 * Binds the race HUD to the current race. Start subscribes to its fuel, health, distance and
 * points events and calls each handler once, so labels and sliders show initial values. OnDestroy
 * unsubscribes from whatever race is current at that time, and handlers also report score and
 * distance deltas to analytics.
 */
using UnityEngine;

public class GameScoresView : MonoBehaviour {

    public static GameScoresView instance;

    public UILabel scoresLabel;
    public UILabel distanceLabel;
    public UISlider fuelSlider;
    public UISlider healthSlider;
	void Start () {

        Race currentRace = DataModel.RaceManager.CurrentRace;
        // With no race the instance is not registered, so GameScoresView.instance keeps any
        // earlier value.
        if (currentRace == null) return;
        
        instance = this;
        currentRace.FuelChangedEvent += RaceOnFuelChangedEvent;
        currentRace.HealthChangedEvent += RaceOnHealthChangedEvent;
        currentRace.DistanceChangedEvent += RaceOnDistanceChangedEvent;
        currentRace.PointsChangedEvent += RaceOnPointsChangedEvent;
        
        {
            RaceOnPointsChangedEvent(currentRace, 0);
            RaceOnDistanceChangedEvent(currentRace, 0);
            RaceOnFuelChangedEvent(currentRace);
            RaceOnHealthChangedEvent(currentRace);
        }
    }

    void OnDestroy()
    {
        if (DataModel.RaceManager == null)
        {
            return;
        }

        Race currentRace = DataModel.RaceManager.CurrentRace;
        if (currentRace == null)
        {
            return;
        }

        currentRace.FuelChangedEvent -= RaceOnFuelChangedEvent;
        currentRace.HealthChangedEvent -= RaceOnHealthChangedEvent;
        currentRace.DistanceChangedEvent -= RaceOnDistanceChangedEvent;
        currentRace.PointsChangedEvent -= RaceOnPointsChangedEvent;
    }

    void RaceOnPointsChangedEvent(Race race,float delta)
    {
        int points = (int) race.Points;
        GameAnalyticsEvents.ReportScore(delta);

        scoresLabel.text = points.ToString();
    }

    void RaceOnDistanceChangedEvent(Race race, float delta)
    {
        GameAnalyticsEvents.ReportDistance(delta);
        // Literal spaces group the digits and Trim drops leading ones, e.g. 1234567.891 becomes "1
        // 234 567.89".
        distanceLabel.text = race.Distance.ToString("# ### ### ##0.00").Trim();
    }

    void RaceOnHealthChangedEvent(Race race)
    {
        // GameSystem.mapRange is given the source range 0..StartingHealth and the target range
        // 0..1.
        healthSlider.value = GameSystem.mapRange(0, race.StartingHealth, 0, 1, race.Health);
    }

    void RaceOnFuelChangedEvent(Race race)
    {
        fuelSlider.value = GameSystem.mapRange(0, race.car.baseCarFuel, 0, 1, race.Fuel);
    }

   
}
