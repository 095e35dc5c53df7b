/// <summary>
/// Seven kinds of mission reward: coins, diamonds, or one of five props.
/// </summary>
public enum MissionRewardType
{
    Coin,
    Diamond,
    Performance,
    Reserve,
    RevivalSprint,
    Shield,
    StartSprint
}
