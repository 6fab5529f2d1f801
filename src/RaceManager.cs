public class RaceManager
{
    public Race CurrentRace { get; private set; }

    public void StartRace()
    {
        Race.raceCombos = new RaceCombos();
        CurrentRace = new Race(DataModel.Inventory.CurrentCar);
    }

    public void AbortRace()
    {
        // The race stays current, so the finish screen still reads it.
        CurrentRace.Status = RaceState.Aborted;
    }
}
