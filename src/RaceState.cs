/// <summary>
/// Names the four states a race can be in; AbortRace sets Aborted.
/// </summary>
public enum RaceState { Running, Finished, Killed, Aborted }
