/// <summary>
/// Kinds of currency a daily reward can pay out: diamonds or gold.
/// </summary>
public enum DailyRewardType
{
    Diamond,
    Gold
}
