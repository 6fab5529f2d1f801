using System;

public static class FloatExtensions
{
    // A fraction as a whole percent: 0.1 gives "+10%".
    public static string PlusPercent(this float value)
    {
        return "+" + Math.Round(value * 100) + "%";
    }
}
