/// <summary>
/// Names the two booster kinds: one for scores, one for money.
/// </summary>
public enum BoosterType { Scores, Money }
