/// <summary>
/// Names the two kinds of revive: by video or by gold.
/// </summary>
public enum ReviveReason { Video, Gold }
