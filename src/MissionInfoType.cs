/// <summary>
/// Seven kinds of mission goal, such as gaining coins or passing levels.
/// </summary>
public enum MissionInfoType
{
    GetCoin,
    PassLevel,
    Knocked,
    BuyProp,
    Roller,
    Spiral,
    UpdateMotor
}
