/// <summary>
/// What a rewarded ad grants once it closes.
/// </summary>
public enum RewardAdType
{
    None,
    Lives,
    Checkpoint,
    Skip
}
