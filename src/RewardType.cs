/// <summary>
/// Names the reward a rewarded video grants; this button requests ExtraSupershot.
/// </summary>
public enum RewardType
{
    SecondChance,
    ExtraSupershot
}
