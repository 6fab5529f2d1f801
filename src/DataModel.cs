/// <summary>
/// The player's data, set up once when the game starts.
/// </summary>
public static class DataModel
{
    public static bool IsInitialized { get; private set; }
    public static Inventory Inventory { get; private set; }
    public static RaceManager RaceManager { get; private set; }

    public static void Initialize(Inventory inventory)
    {
        Inventory = inventory;
        RaceManager = new RaceManager();
        IsInitialized = true;
    }
}
