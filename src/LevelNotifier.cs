public static class LevelNotifier
{
    // Set by the level system when the player levels up; the finish screen reads and clears it.
    public static bool showLevel;
}
