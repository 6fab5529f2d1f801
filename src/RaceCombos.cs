/// <summary>
/// The race's extra gold and points, as fractions: 0.5 is +50%.
/// </summary>
public class RaceCombos
{
    public float goldBonus;
    public float pointsBonus;

    public void Multiply(BoosterType type, float k)
    {
        // The whole multiplier 1 + bonus grows k times, so +0% doubled is +100%.
        if (type == BoosterType.Scores)
        {
            pointsBonus = (1 + pointsBonus) * k - 1;
        }
        else
        {
            goldBonus = (1 + goldBonus) * k - 1;
        }
    }
}
