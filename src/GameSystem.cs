/// <summary>
/// Maps value linearly from the range from1–to1 to from2–to2; mapRange(0, 10, 0, 100, 5) gives 50.
/// </summary>
public static class GameSystem
{
    public static float mapRange(float from1, float to1, float from2, float to2, float value)
    {
        return from2 + (value - from1) * (to2 - from2) / (to1 - from1);
    }
}
