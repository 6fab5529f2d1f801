/// <summary>
/// Result of a revive attempt: allowed, all used, or too little gold.
/// </summary>
public enum ReviveStatus { Ok, AllUsed, NotEnoughGold }
